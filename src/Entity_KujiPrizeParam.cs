/*
 * Serialized data asset whose rows pair a prize id with an item id and an item count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity_KujiPrizeParam : ScriptableObject
{
	[System.Serializable]
	public class Param
	{
		public int					PRIZE_ID;
		public int					ITEM_ID;
		public int					ITEM_NUM;
	}
	public List<Param> param = new List<Param>();
}
