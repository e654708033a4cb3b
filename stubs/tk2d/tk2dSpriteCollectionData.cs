// Stand-in for tk2d's sprite collection data: an empty asset type.
public class tk2dSpriteCollectionData : UnityEngine.Object {
}
