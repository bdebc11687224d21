// Stand-in for the game's generated On.* hooks (not served by any registry): for each hooked
// method, its orig_ and hook_ delegates and the event that adds a hook. The game's method runs
// through every added hook, each handed the next as orig, and the game's own body last.
namespace On.RoR2
{
    internal static class HookChain
    {
        /// <summary>
        /// Wraps the game's body in each added hook in turn, so that the last added runs first.
        /// </summary>
        internal static TOrig Build<THook, TOrig>(THook hooks, TOrig body, System.Func<THook, TOrig, TOrig> wrap) where THook : System.Delegate
        {
            foreach (THook hook in hooks?.GetInvocationList() ?? new System.Delegate[0])
            {
                body = wrap(hook, body);
            }
            return body;
        }
    }

    public static class PurchaseInteraction
    {
        public delegate bool orig_ShouldShowOnScanner(global::RoR2.PurchaseInteraction self);

        public delegate bool hook_ShouldShowOnScanner(orig_ShouldShowOnScanner orig, global::RoR2.PurchaseInteraction self);

        public static event hook_ShouldShowOnScanner ShouldShowOnScanner;

        internal static bool Run(global::RoR2.PurchaseInteraction self, orig_ShouldShowOnScanner body) =>
            HookChain.Build(ShouldShowOnScanner, body, (hook, next) => s => hook(next, s))(self);
    }

    public static class SceneDirector
    {
        public delegate global::RoR2.WeightedSelection<global::RoR2.DirectorCard> orig_GenerateInteractableCardSelection(global::RoR2.SceneDirector self);

        public delegate global::RoR2.WeightedSelection<global::RoR2.DirectorCard> hook_GenerateInteractableCardSelection(orig_GenerateInteractableCardSelection orig, global::RoR2.SceneDirector self);

        public static event hook_GenerateInteractableCardSelection GenerateInteractableCardSelection;

        internal static global::RoR2.WeightedSelection<global::RoR2.DirectorCard> Run(global::RoR2.SceneDirector self, orig_GenerateInteractableCardSelection body) =>
            HookChain.Build(GenerateInteractableCardSelection, body, (hook, next) => s => hook(next, s))(self);
    }

    public static class RadiotowerTerminal
    {
        public delegate void orig_GrantUnlock(global::RoR2.RadiotowerTerminal self, global::RoR2.Interactor interactor);

        public delegate void hook_GrantUnlock(orig_GrantUnlock orig, global::RoR2.RadiotowerTerminal self, global::RoR2.Interactor interactor);

        public static event hook_GrantUnlock GrantUnlock;

        internal static void Run(global::RoR2.RadiotowerTerminal self, global::RoR2.Interactor interactor, orig_GrantUnlock body) =>
            HookChain.Build(GrantUnlock, body, (hook, next) => (s, i) => hook(next, s, i))(self, interactor);
    }
}
