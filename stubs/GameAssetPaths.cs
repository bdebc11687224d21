// Stand-in for the game's asset-path constants (not served by any registry): the keys of the two
// prefabs that the plug-in loads through Addressables.
namespace RoR2BepInExPack.GameAssetPaths.Version_1_39_0
{
    public static class RoR2_Base_RadarTower
    {
        public const string RadarTower_prefab = "RoR2/Base/RadarTower/RadarTower.prefab";
    }

    public static class RoR2_Base_blackbeach
    {
        public const string mdlBBBoulderMediumFlat1_prefab = "RoR2/Base/blackbeach/mdlBBBoulderMediumFlat1.prefab";
    }
}
