/*
 * Runs the mod's menu and database load steps against a throwaway folder and the stubbed item
 * database, checking which textures load and which speedometer items receive them. The constructor
 * gives each test a fresh working folder holding Mods/Assets/TORDENOR and clears the static
 * texture cache and item list, since statics outlive test instances. Dds writes fake texture files
 * whose size LoadTexture reads back, and Item registers a meter item before the mod runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TLDLoader;
using UnityEngine;
using Xunit;

namespace TORDENOR.Tests;

public class TORDENORTests
{
	private readonly TORDENOR mod = new TORDENOR();

	public TORDENORTests()
	{
		// The working folder matters because the stub builds the asset path from the current
		// directory.
		Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName()).FullName);
		Directory.CreateDirectory("Mods/Assets/TORDENOR");
		TORDENOR.textures = null;
		itemdatabase.d.items.Clear();
	}

	private static void Dds(string file, int width = 8, int height = 8)
	{
		// Only bytes 12 and 16 are read back, so width 256 and height 128 give a texture reported
		// as 256x128.
		var header = new byte[128];
		BitConverter.GetBytes(height).CopyTo(header, 12);
		BitConverter.GetBytes(width).CopyTo(header, 16);
		File.WriteAllBytes("Mods/Assets/TORDENOR/" + file, header);
	}

	private static meterscript Item(string name, string tipus = "speed")
	{
		var item = new GameObject(name);
		var meter = item.AddComponent<meterscript>();
		meter.mutatok = new List<mutato> { new mutato { tipus = tipus } };
		meter.OnM = new Material();
		meter.OffM = new Material();
		itemdatabase.d.items.Add(item);
		return meter;
	}

	[Fact]
	public void LoaderSeesTheModAndItsCalls()
	{
		Mod loaded = mod;
		Assert.Equal(("TORDENOR", true, true, true), (loaded.ID, loaded.UseAssetsFolder, loaded.LoadInMenu, loaded.LoadInDB));
	}

	[Fact]
	public void OnMenuLoadLoadsEveryAssetUnderItsBaseName()
	{
		Dds("C18D.DDS", 256, 128);
		Dds("C18D.txt");
		Dds("B12E.DDS", 64, 32);
		mod.OnMenuLoad();
		var loaded = TORDENOR.textures.Select(pair => $"{pair.Key} {pair.Value.width}x{pair.Value.height}");
		// The .txt file is absent, and sorting removes dependence on dictionary order.
		Assert.Equal(new[] { "B12E 64x32", "C18D 256x128" }, loaded.Order());
	}

	[Fact]
	public void DbLoadGivesSpeedometersTheirDialAndGlow()
	{
		Dds("C18D.DDS");
		Dds("C18E.DDS");
		Dds("B12D.DDS");
		TORDENOR.textures = new Dictionary<string, Texture2D>();
		var (car, bus) = (Item("CAR_KMH_180"), Item("BUS_KMH_120"));
		mod.dbLoad();
		Assert.Equal(("C18D", "C18D", "C18E", null), (car.OnM.mainTexture.name, car.OffM.mainTexture.name, car.OnM.GetTexture("_EmissionMap").name, car.OffM.GetTexture("_EmissionMap")));
		var flip = new Vector2(1, -1);
		Assert.Equal((flip, flip, flip), (car.OnM.mainTextureScale, car.OffM.mainTextureScale, car.OnM.GetTextureScale("_EmissionMap")));
		Assert.Equal("B12D", bus.OffM.mainTexture.name);
	}

	[Fact]
	public void DbLoadLeavesOtherItemsAsTheyWereAndGoesOnPastFailures()
	{
		Dds("C18D.DDS");
		Dds("U12D.DDS");
		// These stay untouched: an MPH name, a non-speed pointer, and a bus with no B12D file.
		// Next come an item without meterscript, one with null mutatok and one with null OffM.
		var untouched = new[] { Item("CAR_MPH_180"), Item("CAR_KMH_180", "rpm"), Item("BUS_KMH_120") };
		itemdatabase.d.items.Add(new GameObject("CAR_KMH_180"));
		Item("CAR_KMH_180").mutatok = null;
		Item("CAR_KMH_180").OffM = null;
		var after = Item("TRUCK_KMH_120");
		var log = new StringWriter();
		Console.SetOut(log);
		mod.dbLoad();
		Assert.All(untouched, meter => Assert.Null(meter.OffM.mainTexture));
		Assert.StartsWith("Failed assigning C18 texture to ", log.ToString());
		Assert.Equal("U12D", after.OffM.mainTexture.name);
	}
}
