using UnityEngine;

public class Formula : Singleton<Formula>
{

    /// <summary>
    /// 贝塞尔公式
    /// </summary>
    /// <param name="p1">起始点</param>
    /// <param name="p2">控制点</param>
    /// <param name="p3">终止点</param>
    /// <param name="t">参数表示时间，范围0-1</param>
    /// <returns>点的坐标</returns>
    public Vector3 Bezier(Vector3 p1, Vector3 p2, Vector3 p3, float t) {
        // Quadratic Bézier; t=0.5 with p1=0, p2=2, p3=0 gives 0.25*0 + 0.5*2 + 0.25*0 = 1.
        return (1 - t) * (1 - t) * p1 + 2 * t * (1 - t) * p2 + t * t * p3;
    }
}
