/*
 * These tests drive the example's scene through typed frames and sometimes call component methods
 * directly. Each fixes one rule or branch by checking names, parents, flags and positions
 * afterwards.
 */
using AVC;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void Grid_is_half_in_build_state_a_tenth_otherwise_and_scroll_turns_ten_degrees()
    {
        // One empty frame runs before BuildMod is called directly.
        Do("");
        var bm = Of<BuildMod>("Player");
        var hit = new RaycastHit { point = new Vector3(1.33f, .5f, -.62f) };
        bm.HandleGroundRaycast(hit);
        Assert.Equal("(1.35, 0.54, -0.65)", O("BuildHolder").transform.position.ToString());
        // Alpha1 switches state, so the same hit point snaps to a coarser grid: x moves from 1.35
        // to 1.25.
        Do("Alpha1");
        bm.HandleGroundRaycast(hit);
        Assert.Equal("(1.25, 0.54, -0.75)", O("BuildHolder").transform.position.ToString());
        // The scroll steps net to one step down (+0.1, −0.1, −0.1), which the assertion expects as
        // a 10 degree turn.
        Do("look 0 0 3", "Mouse_ScrollWheel=0.1", "Mouse_ScrollWheel=-0.1", "Mouse_ScrollWheel=-0.1");
        Assert.Equal(10, bm.putVector.eulerAngles.y, 1);
    }

    [Fact]
    public void ChangeType_and_GetGander_wrap_around()
    {
        Do("");
        var d = Of<PlayerData>("Creator");
        // Stepping back from type 0 wraps to 4, and stepping forward from 4 wraps to 0.
        d.changeType(false);
        Assert.Equal(4, d.typeValue);
        d.changeType(true);
        Assert.Equal(0, d.typeValue);
        d.GetGander(true);
        Assert.Equal(1, d.gender);
        Assert.True(O("MaleMesh").activeSelf);
        Assert.False(O("FemaleMesh").activeSelf);
        // The current type picks the value that GetGander cycles: 0 is gender, 1 is hair and 2 is
        // shirts. Hair wraps back from 0 to 2, and shirts wrap from 0 to 1.
        d.changeType(true);
        d.GetGander(false);
        Assert.Equal(2, d.hairValue);
        Assert.True(O("MaleHair3").activeSelf);
        d.GetGander(true);
        Assert.Equal(0, d.hairValue);
        d.changeType(true);
        d.GetGander(false);
        Assert.Equal(1, d.shirtsValue);
        d.GetGander(true);
        Assert.Equal(0, d.shirtsValue);
    }

    [Fact]
    public void A_taken_driver_seat_sends_the_player_to_seat_two_and_the_driver_keeps_the_car()
    {
        // Seat1 is reported occupied and holds a Driver child, so entering must pick Seat2. The
        // car is left non-kinematic to see whether the exit changes it.
        Of<EmptyAreaCheck>("Seat1").inSide = true;
        new GameObject("Driver").transform.parent = O("Seat1").transform;
        Of<Rigidbody>("Car").isKinematic = false;
        Do("look CarDoor", "E", "W", "W");
        Assert.Equal("Seat2", ParentOf("Player"));
        Assert.Equal(O("Seat2").transform.position.ToString(), O("Player").transform.position.ToString());
        Assert.False(O("PlayerMesh").activeSelf);
        // The W frames must not drive, because the controller stays off for a passenger.
        Assert.False(Of<ArcadeVehicleController>("Car").enabled);
        Do("E");
        Assert.Null(ParentOf("Player"));
        Assert.False(Of<Rigidbody>("Car").isKinematic);
    }

    [Fact]
    public void With_every_exit_blocked_the_player_stays_in_the_seat()
    {
        Do("look CarDoor", "E");
        // Both exit areas are blocked after boarding, so pressing E cannot place the player
        // outside.
        Of<EmptyAreaCheck>("Exit1").inSide = true;
        Of<EmptyAreaCheck>("Exit2").inSide = true;
        Do("", "E");
        Assert.Equal("Seat1", ParentOf("Player"));
        Assert.Equal(State.idle, PlayerState);
    }

    [Fact]
    public void Door_and_cutter_refuse_outside_their_state_and_a_busy_cutter_takes_no_log()
    {
        // Alpha2 leaves a state in which the door and cutter ignore E.
        Do("Alpha2", "look Door", "E", "wait 30");
        Assert.False(Of<DoorManager>("Door").isOpen);
        Do("Alpha2", "look Cutter", "E", "");
        Assert.Equal(0, O("CutterSlot").transform.childCount);
        // A busy cutter leaves the log at LogPos, and the player stays in pick.
        Of<CutterManager>("Cutter").inAction = true;
        Do("look Log", "E", "look Cutter", "E", "");
        Assert.Equal("LogPos", ParentOf("Log"));
        Assert.Equal(State.pick, PlayerState);
    }

    [Fact]
    public void Stack_is_full_once_the_last_slot_holds_a_plate()
    {
        // Slots 0 to 4 are filled, so Slot5 is the only free slot left.
        for (int i = 0; i < 5; i++) new GameObject("Filler").transform.SetParent(O("Slot" + i).transform);
        Do("look Plate1", "E");
        Assert.Equal("Slot5", ParentOf("Plate1"));
        Assert.True(Of<PickUpMechanic>("Player").stackFull);
        Do("look Plate2", "E");
        Assert.Null(ParentOf("Plate2"));
    }

    [Fact]
    public void A_remote_players_scripts_act_on_no_input()
    {
        // With the view not owned, no input takes effect and the local-only objects are switched
        // off.
        Of<PhotonView>("Player").IsMine = false;
        Do("look Door", "E", "W", "Alpha1", "wait 30");
        Assert.False(Of<DoorManager>("Door").isOpen);
        Assert.False(Of<FirstPersonController>("Player").enabled);
        Assert.False(O("_AllManager").activeSelf);
        Assert.Equal(0, O("Player").transform.position.z);
        Assert.False(Of<Animator>("Player").GetBool("forward"));
        Assert.Equal(State.idle, PlayerState);
    }

    [Fact]
    public void Outline_goes_out_once_closeTime_has_run_out()
    {
        Do("look Door");
        var outline = Of<Outline>("Door");
        Assert.True(outline.enabled);
        // Two seconds after looking away the outline is still on. It is off after five more.
        Do("look 0 10 20", "wait 2");
        Assert.True(outline.enabled);
        Do("wait 5");
        Assert.False(outline.enabled);
    }
}
