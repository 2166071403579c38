// Stand-in for the game's own classes, which cannot be had here: only the members that the mod calls.
using System.Collections.Generic;
using UnityEngine;

public class itemdatabase
{
	public static itemdatabase d = new itemdatabase();
	public List<GameObject> items = new List<GameObject>();
}

public class meterscript : MonoBehaviour
{
	public List<mutato> mutatok;
	public Material OnM, OffM;
}

public class mutato
{
	public string tipus;
}
