/*
 * Serialized data asset listing item rows, with shop flag, use count, price, category, time,
 * event, special and weight fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity_ItemParam : ScriptableObject
{
	[System.Serializable]
	public class Param
	{
		public string		TYPE;
		public bool		INSHOP;
		public int		USENUM;
		public int			PRICE;
		public string  CATEGORY;
		public int TIME;
		public string EVENT;
		public string SPECIAL;
		public int     ADD_WEIGHT;
        public string COMMENT;
    }
	public List<Param> param = new List<Param>();
}
