/*
 * Serializable holder for a list of positions, editable as an inspector field.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class _Point
{
    //结点
    public List<Vector3> pos;

}
