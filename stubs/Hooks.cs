// Stand-in for the game's generated On.* hooks (not served by any registry): for each hooked
// method, its orig_ and hook_ delegates and the event that adds a hook. The game's method runs
// through every added hook, each handed the next as orig, and the game's own body last.
namespace On.RoR2
{
    public static class PurchaseInteraction
    {
        public delegate bool orig_ShouldShowOnScanner(global::RoR2.PurchaseInteraction self);

        public delegate bool hook_ShouldShowOnScanner(orig_ShouldShowOnScanner orig, global::RoR2.PurchaseInteraction self);

        public static event hook_ShouldShowOnScanner ShouldShowOnScanner;

        internal static bool Run(global::RoR2.PurchaseInteraction self, orig_ShouldShowOnScanner body)
        {
            foreach (hook_ShouldShowOnScanner hook in ShouldShowOnScanner?.GetInvocationList() ?? new System.Delegate[0])
            {
                var next = body;
                body = s => hook(next, s);
            }
            return body(self);
        }
    }

    public static class SceneDirector
    {
        public delegate global::RoR2.WeightedSelection<global::RoR2.DirectorCard> orig_GenerateInteractableCardSelection(global::RoR2.SceneDirector self);

        public delegate global::RoR2.WeightedSelection<global::RoR2.DirectorCard> hook_GenerateInteractableCardSelection(orig_GenerateInteractableCardSelection orig, global::RoR2.SceneDirector self);

        public static event hook_GenerateInteractableCardSelection GenerateInteractableCardSelection;

        internal static global::RoR2.WeightedSelection<global::RoR2.DirectorCard> Run(global::RoR2.SceneDirector self, orig_GenerateInteractableCardSelection body)
        {
            foreach (hook_GenerateInteractableCardSelection hook in GenerateInteractableCardSelection?.GetInvocationList() ?? new System.Delegate[0])
            {
                var next = body;
                body = s => hook(next, s);
            }
            return body(self);
        }
    }

    public static class RadiotowerTerminal
    {
        public delegate void orig_GrantUnlock(global::RoR2.RadiotowerTerminal self, global::RoR2.Interactor interactor);

        public delegate void hook_GrantUnlock(orig_GrantUnlock orig, global::RoR2.RadiotowerTerminal self, global::RoR2.Interactor interactor);

        public static event hook_GrantUnlock GrantUnlock;

        internal static void Run(global::RoR2.RadiotowerTerminal self, global::RoR2.Interactor interactor, orig_GrantUnlock body)
        {
            foreach (hook_GrantUnlock hook in GrantUnlock?.GetInvocationList() ?? new System.Delegate[0])
            {
                var next = body;
                body = (s, i) => hook(next, s, i);
            }
            body(self, interactor);
        }
    }
}
