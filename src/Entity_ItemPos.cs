using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slot transform per item (asset Data/Room10ItemPos). Row i of sheet 0 belongs to item number i.
/// </summary>
public class Entity_ItemPos : ScriptableObject
{
    public List<Sheet> sheets = new List<Sheet>();

    [System.Serializable]
    public class Sheet
    {
        public string name = string.Empty;
        public List<Param> list = new List<Param>();
    }

    [System.Serializable]
    public class Param
    {
        public float posx;
        public float posy;
        public float posz;
        public float rotatex;
        public float rotatey;
        public float rotatez;
        public float scalex;
        public float scaley;
        public float scalez;
    }
}
