/*
 * Names the two in-app purchase IDs and the Android stores the game can be built for.
 */
namespace hdoplatform.domain
{
    public static class HdoPurchasing
    {
        public const string IapId_FastHint = "fast_hint";
        public const string IapId_PreviewHintPack = "preview_hint_pack";
    }

    public enum AndroidSubPlatform
    {
        GooglePlay,
        SamsungGalaxyApps,
        Amazon,
        AmazonUnderground
    }
}
