/*
 * Holds the camera table as a list of sheets of rows; each Param row pairs a screen number with a
 * position, an Euler rotation and two fields of view.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera pose per screen number (asset Data/Room10CameraPos). Only sheet 0 is read.
/// </summary>
public class Entity_CameraPos : ScriptableObject
{
    public List<Sheet> sheets = new List<Sheet>();

    /// <summary>
    /// [System.Serializable] lets Unity store Sheet and Param inside the asset and show them in the
    /// Inspector; without it, the lists would not be saved.
    /// </summary>
    [System.Serializable]
    public class Sheet
    {
        public string name = string.Empty;
        public List<Param> list = new List<Param>();
    }

    [System.Serializable]
    public class Param
    {
        public int screen;
        public float posx;
        public float posy;
        public float posz;
        public float rotatex;
        public float rotatey;
        public float rotatez;
        public float fov;
        public float fov919;
    }
}
