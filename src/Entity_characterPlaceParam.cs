/*
 * Serialized data asset whose rows each hold an array of character strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity_characterPlaceParam : ScriptableObject
{
	[System.Serializable]
	public class Param
	{
		public string[] 	character;

	}
	public List<Param> param = new List<Param>();
}
