/*
 * Checks that CommonRaycast finds where a ray crosses the floor height and the wall depth, and
 * that it reports no hit for a ray pointing away from the floor.
 */
using UnityEngine;
using Xunit;

public class RaycastTests
{
    [Fact]
    public void RaysHitTheFloorAndTheWallWhereTheyCrossThem()
    {
        // A plain object with no engine state, so no reset is needed.
        CommonRaycast raycast = new CommonRaycast();

        Assert.True(raycast.CheckHitFloor(0f, new Ray(new Vector3(0f, 10f, 0f), new Vector3(0f, -1f, 0f))));
        Assert.Equal((0f, 0f, 0f), (raycast.intersectPosition.x, raycast.intersectPosition.y, raycast.intersectPosition.z));
        Assert.False(raycast.CheckHitFloor(0f, new Ray(new Vector3(0f, 10f, 0f), new Vector3(0f, 1f, 0f))));

        Assert.True(raycast.CheckHitWall(5f, new Ray(Vector3.zero, new Vector3(0f, 0f, 1f))));
        Assert.Equal(5f, raycast.intersectPosition.z, 3);
    }
}
