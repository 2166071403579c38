// Stand-in for the game's mod loader, which cannot be had here: only the members that the mod calls.
using System;
using System.IO;
using UnityEngine;

namespace TLDLoader
{
	public abstract class Mod
	{
		public abstract string ID { get; }
		public abstract string Name { get; }
		public abstract string Author { get; }
		public abstract string Version { get; }
		public virtual bool UseAssetsFolder => false;
		public virtual bool LoadInMenu => false;
		public virtual bool LoadInDB => false;
		public virtual void OnLoad() { }
		public virtual void OnGUI() { }
		public virtual void Update() { }
		public virtual void OnMenuLoad() { }
		public virtual void dbLoad() { }
	}

	public static class ModLoader
	{
		// The game runs from its install folder.
		public static string GetModAssetsFolder(Mod mod) => Path.Combine(Directory.GetCurrentDirectory(), "Mods", "Assets", mod.ID);
	}

	public static class LoadAssets
	{
		// The size comes from the DDS header: height at byte 12, width at byte 16.
		public static Texture2D LoadTexture(Mod mod, string file)
		{
			byte[] data = File.ReadAllBytes(Path.Combine(ModLoader.GetModAssetsFolder(mod), file));
			return new Texture2D(BitConverter.ToInt32(data, 16), BitConverter.ToInt32(data, 12)) { name = Path.GetFileNameWithoutExtension(file) };
		}
	}
}
