// Stand-in for tk2d's animation clip: a name, a frame count, a frame rate and whether it loops.
[System.Serializable]
public class tk2dSpriteAnimationClip {
	public string name;
	public int frames = 1;
	public float fps = 30f;
	public bool loop;

	public float Length { get { return frames / fps; } }
}
