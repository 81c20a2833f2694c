using UnityEngine;

/// <summary>
/// 各地点での Raycast を補助する機能を提供する
/// </summary>
public class CommonRaycast {

    /// <summary>
    /// Raycast で衝突した座標を格納する
    /// </summary>
    public Vector3 intersectPosition = new Vector3();

    public CommonRaycast() {}

    /// <summary>
    /// 地面と Raycast の当たり判定
    /// </summary>
    /// <param name="floorHeight">地面の高さ</param>
    /// <param name="ray">Ray情報</param>
    /// <returns>当たったら true / 外れたら false</returns>
    public bool CheckHitFloor(float floorHeight, Ray ray) {
        // The three points lie on y = floorHeight, and the cross product of (1,0,-1) and (0,0,-1)
        // gives the normal (0,1,0), so d becomes floorHeight.
        Plane plane = this.ComputePlane(new Vector3(0f, floorHeight, 1f),
                                        new Vector3(1f, floorHeight, 0f),
                                        new Vector3(0f, floorHeight, 0f));
        // The ray is cut to a segment 10000 units long from its origin, so a floor farther away
        // than that counts as a miss.
        return this.IntersectSegmentPlane(ray.origin, ray.GetPoint(10000f), plane);
    }

    /// <summary>
    /// 壁と Raycast の当たり判定
    /// </summary>
    /// <param name="wallZ">壁の奥行き</param>
    /// <param name="ray">Ray情報</param>
    /// <returns>当たったら true / 外れたら false</returns>
    public bool CheckHitWall(float wallZ, Ray ray) {
        // These points give the normal (0,0,-1) and d = -wallZ, which is the plane z = wallZ.
        Plane plane = this.ComputePlane(new Vector3(0f, 1f, wallZ),
                                        new Vector3(1f, 0f, wallZ),
                                        new Vector3(0f, 0f, wallZ));
        return this.IntersectSegmentPlane(ray.origin, ray.GetPoint(10000f), plane);
    }

    /// <summary>
    /// 平面を計算する
    /// </summary>
    /// <param name="a">３次元座標</param>
    /// <param name="b">３次元座標</param>
    /// <param name="c">３次元座標</param>
    private Plane ComputePlane(Vector3 a, Vector3 b, Vector3 c) {
        Plane plane = new Plane();
        plane.n = Vector3.Cross(b - a, c - a);
        // The plane is kept in the form Dot(n, x) = d.
        plane.d = Vector3.Dot(plane.n, a);
        return plane;
    }

    /// <summary>
    /// 線分と平面の交差判定
    /// </summary>
    private bool IntersectSegmentPlane(Vector3 a, Vector3 b, Plane p) {
        Vector3 ab = b - a;
        // If the segment is parallel to the plane, the divisor is zero and t becomes Infinity or
        // NaN. Both fail the range check, so the result is false.
        float t = (p.d - Vector3.Dot(p.n, a)) / Vector3.Dot(p.n, ab);
        if(0f <= t && t <= 1f) {
            // This is only written on a hit, so after a miss it still holds the last hit.
            intersectPosition = a + t * ab;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 平面情報を格納するクラス
    /// </summary>
    private class Plane {
        /// <summary>
        /// ベクトル
        /// </summary>
        public Vector3 n;
        /// <summary>
        /// 内積
        /// </summary>
        public float d;
    }

}
