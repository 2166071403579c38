/*
 * Replaces speedometer dial textures with images from the mod's asset folder. OnMenuLoad fills the
 * shared textures dictionary, and dbLoad reloads it first if it is still empty. dbLoad then walks
 * every catalogue item whose name holds KMH and that has a meterscript with a speed gauge. For
 * each one it builds a short key from the vehicle letter and the dial digits, and uses that key to
 * set the D texture as the dial and the E texture as the glow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TLDLoader;
using UnityEngine;

namespace TORDENOR
{
	public class TORDENOR : Mod
	{
		public override string ID => "TORDENOR";
		public override string Name => "Miles-Per-Hour Guages";
		public override string Author => "RENBEVIO";
		public override string Version => "1.88";
		public override bool UseAssetsFolder => true;

        /// <summary>
        /// Null until OnMenuLoad runs; keys are asset file names without extension, and values are
        /// the loaded textures.
        /// </summary>
        public static Dictionary<string, Texture2D> textures;

        public override void OnLoad()
        {
        }

        public override void OnGUI()
        {
        }

        public override void Update()
        {
        }

        public override void OnMenuLoad()
        {
            textures = new Dictionary<string, Texture2D>();
            foreach (string file in Directory.GetFiles(ModLoader.GetModAssetsFolder(this)))
            {
                var key = Path.GetFileNameWithoutExtension(file); // Abbreviated code D for diffuse, E for emissive; first letter for vehicle and following numbers for speedo size.
                // Files that share a base name map to one key, so a later file overwrites the
                // earlier entry instead of adding a duplicate key.
                if (!textures.ContainsKey(key))
                {
                    textures.Add(key, null);
                }
                textures[key] = LoadAssets.LoadTexture(this, key + ".DDS");
            }
        }

        public override bool LoadInMenu => true;

        public override void dbLoad()
        {
            if (textures == null || textures.Count == 0)
            {
                OnMenuLoad();
            }
            foreach (var db in itemdatabase.d.items)
            {
                var name = db.name.ToUpper();
                if (name.Contains("KMH")) // Speedometer
                {
                    if (db.TryGetComponent(out meterscript ms))
                    {
                        if (ms.mutatok != null)
                        {
                            if (Array.Find(ms.mutatok.ToArray(), gauge => gauge.tipus == "speed") != null) // Is this the speedometer?
                            {
                                // Worked example: CAR_KMH_180 gives C, plus the digits 180, making
                                // C180, which is cut to C18 below; a name with neither CAR nor BUS
                                // gets U.
                                string shortname = (name.Contains("CAR") ? "C" : (name.Contains("BUS") ? "B" : "U"));
                                shortname += new Regex("[^0-9]").Replace(name, ""); // Removes anything but numbers from the string.
                                if (shortname.Length > 3)
                                {
                                    shortname = shortname.Substring(0, 3);
                                }
                                try
                                {
                                    if (textures.TryGetValue(shortname + "D", out Texture2D tex))
                                    {
                                        ms.OnM.mainTexture = ms.OffM.mainTexture = tex;
                                        // Scale (1, -1) flips the image vertically; both materials
                                        // get it so the dial looks the same with the lights on or
                                        // off.
                                        ms.OnM.mainTextureScale = ms.OffM.mainTextureScale = new Vector2(1, -1);
                                    }
                                    if (textures.TryGetValue(shortname + "E", out tex))
                                    {
                                        // Glow is set only on the lit material.
                                        ms.OnM.SetTexture("_EmissionMap", tex);
                                        ms.OnM.SetTextureScale("_EmissionMap", new Vector2(1, -1));

                                    }
                                }
                                catch
                                {
                                    // A failing item is logged and the loop moves on to the next
                                    // one.
                                    Debug.Log("Failed assigning " + shortname + " texture to " + ms);
                                }
                            }
                        }
                    }
                }
            }
        }

        public override bool LoadInDB => true;
    }
}
