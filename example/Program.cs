// Plays the game's and the loader's part: makes a speedometer item of each name given, loads the mod.
using System;
using System.Collections.Generic;
using TLDLoader;
using UnityEngine;

foreach (string name in args)
{
	var item = new GameObject(name);
	var meter = item.AddComponent<meterscript>();
	meter.mutatok = new List<mutato> { new mutato { tipus = "speed" } };
	meter.OnM = new Material();
	meter.OffM = new Material();
	itemdatabase.d.items.Add(item);
}

Mod mod = new TORDENOR.TORDENOR();
Console.WriteLine($"{mod.Name} {mod.Version} by {mod.Author}");
if (mod.LoadInMenu)
{
	mod.OnMenuLoad();
}
if (mod.LoadInDB)
{
	mod.dbLoad();
}

foreach (GameObject item in itemdatabase.d.items)
{
	item.TryGetComponent(out meterscript meter);
	Console.WriteLine($"{item.name}: dial {meter.OffM.mainTexture?.name}, glow {meter.OnM.GetTexture("_EmissionMap")?.name}");
}
