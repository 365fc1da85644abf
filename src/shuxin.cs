/*
 * Serializable layout data per track segment, read by buildscene: two offsets, one turn angle.
 */
using UnityEngine;
[System.Serializable]//有序列化器
public struct shuxin
{
    public Vector3 one;
    public Vector3 two;
    public float ang;
}
