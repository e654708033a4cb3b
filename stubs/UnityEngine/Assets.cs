// Stand-in for the engine's asset types and built-in components: text, materials, textures, renderers, particles, GUI buttons, attributes.
using System;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
		public TextAsset() { }
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}

	public class Material : Object { }

	public class Texture : Object { }

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		float playedAt = -1f;

		public void Play() { playedAt = Time.time; }
		public void Stop() { playedAt = -1f; }
		/// <summary>
		/// Ignores withChildren and counts as alive only for duration seconds after Play, whereas
		/// Unity also counts particles that are still living.
		/// </summary>
		public bool IsAlive(bool withChildren) { return playedAt >= 0f && Time.time - playedAt < duration; }
	}

	public static class GUI
	{
		static string pressed;

		public static void Press(string text) { pressed = text; }

		public static bool Button(Rect position, string text) { return text == pressed; }

		internal static void EndFrame() { pressed = null; }
	}

	public class ExecuteInEditMode : Attribute { }

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
