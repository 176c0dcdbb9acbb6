/*
 * Serialized data asset listing collection rows, each with type, subtype, rarity and comment.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity_CollectionParam : ScriptableObject
{
    [System.Serializable]
    public class Param
    {
        public string TYPE;
        public string SUBTYPE;
        public int RARITY;
        public string COMMENT;
    }

    public List<Param> param = new List<Param>();
}
