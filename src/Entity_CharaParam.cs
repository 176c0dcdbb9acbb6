/*
 * Serialized data asset holding a list of character rows, each a plain serializable Param record
 * whose fields are read elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity_CharaParam : ScriptableObject
{
    [System.Serializable]
    public class Param
    {
        public string NAME;
        public int CREATE_POINT;
        public int WEIGHT;
        public int DROP_COIN_NUM;
        public string[] DROP_COMMENT_KEY;
        public bool IS_LOCK;
        public bool IS_MOB;
    }

    public List<Param> param = new List<Param>();
}
