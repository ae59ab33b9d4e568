/*
 * Launches the ball as the base spring does, then adds one to the cave-jumping mission's progress.
 */
using UnityEngine;

public class ExitCaveJumpingSpring : ReturnToWorldSpring
{
    protected override void LaunchToVerticalWorld()
    {
        base.LaunchToVerticalWorld();
        MissionManager.Instance.UpdateMissionProgressForMission(Mission.CompleteCaveJumping, 1);
    }
}
