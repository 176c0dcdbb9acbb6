/*
 * Serialized data asset of named float constants, each row carrying a comment.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity_ConstantParam : ScriptableObject
{
	[System.Serializable]
	public class Param
	{
		public string name;
		public float    value;
		public string comment;
	}
	public List<Param> param = new List<Param>();
}
