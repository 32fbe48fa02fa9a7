/*
 * Drives the game through scripted player input and checks the scene that results. Each test
 * passes step strings to Do or Hold from the Play base class, then reads objects back by name
 * through O, Of, ParentOf and PlayerState. The tests expect O to return null for a destroyed
 * object and ParentOf to return null for an unparented one. Steps run in order, so each assert
 * depends on the state that the earlier steps left behind.
 */
using System.Linq;
using AVC;
using Photon.Pun;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, played as a player would.</summary>
public class JobTests : Play
{
    [Fact]
    public void Door_opens_and_closes_with_E()
    {
        Do("look Door");
        // Looking at the door should enable its Outline highlight before any key is pressed.
        Assert.True(Of<Outline>("Door").enabled);
        Do("E", "wait 30");
        // The third argument of Assert.Equal rounds both values to one decimal place. The first E
        // swings the door to 90 degrees, and the second E returns it to 0.
        Assert.Equal(90, O("Door").transform.eulerAngles.y, 1);
        Do("E", "wait 30");
        Assert.Equal(0, O("Door").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Axe_fells_the_tree_into_a_log()
    {
        Do("Alpha2", "look Tree", "Mouse0");
        Assert.True(O("Axe").activeSelf);
        // The hit flag has to be set right after the click. The tree is only replaced by a Log
        // clone after the wait.
        Assert.True(Of<NewAnimSystem>("Player").hit);
        Do("wait 30");
        Assert.Null(O("Tree"));
        Assert.NotNull(O("Log(Clone)"));
    }

    [Fact]
    public void Destroy_hammer_removes_a_piece()
    {
        Do("Alpha3", "look Piece", "Mouse0", "wait 30");
        Assert.Null(O("Piece"));
    }

    [Fact]
    public void Box_is_carried_and_dropped()
    {
        Do("look Box", "E");
        Assert.Equal("Hand", ParentOf("Box"));
        // The carried box is parented to Hand, and the player state switches to pick until the box
        // is dropped.
        Assert.Equal(State.pick, PlayerState);
        Do("", "E");
        Assert.Null(ParentOf("Box"));
        // After the drop, the box must be physics-driven again and tagged pickuble so it can be
        // picked up once more.
        Assert.False(Of<Rigidbody>("Box").isKinematic);
        Assert.Equal("pickuble", O("Box").tag);
        Assert.Equal(State.idle, PlayerState);
    }

    [Fact]
    public void Log_is_carried_then_thrown()
    {
        Do("look Log", "E");
        Assert.Equal("LogPos", ParentOf("Log"));
        Do("look 0 10 20", "E", "wait 20");
        Assert.Null(ParentOf("Log"));
        Assert.Equal("Log", O("Log").tag);
        // The throw is aimed at the point (0, 10, 20), so after 20 waits the log should have moved
        // forward past z = 2.
        Assert.True(O("Log").transform.position.z > 2);
    }

    [Fact]
    public void Cutter_turns_a_fed_log_into_a_plank()
    {
        Do("look Log", "E", "look Cutter", "E", "");
        Assert.Equal("CutterSlot", ParentOf("Log"));
        // The fed log sits in CutterSlot while inAction is true. After the 110-step wait, the log
        // is gone, a Plank clone exists and inAction is false again.
        Assert.True(Of<CutterManager>("Cutter").inAction);
        Do("wait 110");
        Assert.Null(O("Log"));
        Assert.NotNull(O("Plank(Clone)"));
        Assert.False(Of<CutterManager>("Cutter").inAction);
    }

    [Fact]
    public void Plates_stack_up_and_are_thrown_as_one()
    {
        Do("look Plate1", "E", "look Plate2", "E", "look Plate3", "E");
        // Plate1 goes to Slot0, Plate2 to Slot1 and Plate3 to Slot2, in the order they were
        // picked.
        for (int i = 0; i < 3; i++) Assert.Equal("Slot" + i, ParentOf("Plate" + (i + 1)));
        Assert.Equal(State.pickPlate, PlayerState);
        Do("look 0 10 20", "E", "wait 20");
        var stack = O("StackParent").transform;
        Assert.Null(stack.parent);
        // After the throw, all three plates stay together under one StackParent that has no parent
        // and a non-kinematic Rigidbody.
        Assert.Equal(3, stack.childCount);
        Assert.False(stack.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(State.idle, PlayerState);
        // The throw leaves a fresh StackParent clone behind, which is expected as the seventh
        // child of PlateSlots.
        Assert.Equal("StackParent(Clone)", O("PlateSlots").transform.GetChild(6).name);
    }

    [Fact]
    public void Car_is_driven_and_left()
    {
        Do("look CarDoor", "E");
        Assert.Equal("Seat1", ParentOf("Player"));
        Assert.Equal(State.inCar, PlayerState);
        Assert.True(Of<PhotonView>("Car").IsMine);
        Do("W", "W", "W");
        var car = O("Car").transform;
        // Three W steps move the car to z = 0.6. CarCam is expected to trail exactly 6 units
        // behind it on z.
        Assert.Equal(.6f, car.position.z, 3);
        Assert.Equal(car.position.z - 6, O("CarCam").transform.position.z, 3);
        Do("look 6.4 1.5 1.1", "E"); // from Exit1 this view rests on the car door
        Assert.Null(ParentOf("Player"));
        Assert.Equal(State.idle, PlayerState);
        // Comparing the ToString results matches positions only to the printed rounding. Leaving
        // the car puts the player at Exit1.
        Assert.Equal(O("Exit1").transform.position.ToString(), O("Player").transform.position.ToString());
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Of<Rigidbody>("Player").isKinematic);
        Assert.False(Of<ArcadeVehicleController>("Car").enabled);
        // 1.3 is the standing camera height, and the crouch test expects 0.57.
        Assert.Equal(1.3f, O("CamParent").transform.localPosition.y);
    }

    [Fact]
    public void Hammer_places_the_chosen_piece_on_the_grid()
    {
        // Alpha1 selects the hammer and the click chooses piece 1. The scroll rotates the preview,
        // and the two Mouse0 presses, split by an empty step, place the piece.
        Do("Alpha1", "click Player InstantiateObject 1", "look 1.3 0 3.2", "Mouse_ScrollWheel=0.1", "Mouse0", "", "Mouse0");
        var floor = Assert.Single(Host.Named("Floor(Clone)")).transform;
        // The aim point (1.3, 0, 3.2) lands on the grid at (1.25, 0.18, 3.25).
        Assert.Equal("(1.25, 0.18, 3.25)", floor.position.ToString());
        // Euler angles are wrapped into the 0–360 range, so a turn of -10 degrees reads as 350.
        Assert.Equal(350, floor.eulerAngles.y, 1);
        Do("Escape", "");
        // Escape clears the build preview from BuildHolder and puts the hammer away.
        Assert.Equal(0, O("BuildHolder").transform.childCount);
        Assert.Equal(State.idle, PlayerState);
        Assert.False(O("Hammer").activeSelf);
    }

    [Fact]
    public void Near_a_snap_point_the_piece_lands_on_it()
    {
        Do("Alpha1");
        // Holding A for 8 steps brings the preview close enough to SnapPoint that the wall is
        // placed exactly on it.
        Hold("A", 8);
        Do("Mouse0");
        Assert.Equal(O("SnapPoint").transform.position.ToString(), O("Wall(Clone)").transform.position.ToString());
    }

    [Fact]
    public void Keys_set_the_movement_flags_and_speeds()
    {
        var anim = Of<Animator>("Player");
        var fpc = Of<FirstPersonController>("Player");
        Do("W");
        Assert.True(anim.GetBool("forward"));
        Assert.True(O("Player").transform.position.z > 0);
        Do("W LeftControl");
        Assert.True(anim.GetBool("crouch"));
        // While crouched, the walk speed is 3, and it stays 3 after an empty step. Pressing
        // LeftControl again stands the player up at speed 4, and LeftShift sprints at speed 7.
        Assert.Equal(3, fpc.walkSpeed);
        Hold("W", 15);
        Assert.Equal(.57f, O("CamParent").transform.localPosition.y, 3);
        Do("");
        Assert.Equal(3, fpc.walkSpeed);
        Do("W LeftControl");
        Assert.True(anim.GetBool("stand"));
        Assert.Equal(4, fpc.walkSpeed);
        Do("W LeftShift");
        Assert.True(anim.GetBool("sprint"));
        Assert.Equal(7, fpc.walkSpeed);
        Do("V", "wait 20");
        // V switches to the camera offset (-0.68, 0.60, -1.48), which is checked after 20 waits.
        Assert.Equal("(-0.68, 0.60, -1.48)", O("Camera").transform.localPosition.ToString());
        Assert.False(anim.GetBool("jump"));
        // Lifting the player to y = 5 leaves them airborne, so the next step should set the jump
        // flag.
        O("Player").transform.position = new Vector3(0, 5, 0);
        Do("");
        Assert.True(anim.GetBool("jump"));
    }

    [Fact]
    public void Walking_pushes_a_box_up_and_rides_a_platform()
    {
        Hold("W", 13);
        Assert.True(O("Box").transform.position.y > .25f);
        Hold("S", 24);
        // Walking backwards onto the platform makes it the player's parent, and stepping off
        // sideways clears the parent.
        Assert.Equal("Platform", ParentOf("Player"));
        Hold("D", 16);
        Assert.Null(ParentOf("Player"));
    }

    [Fact]
    public void Local_player_gets_its_controls_and_opens_the_market()
    {
        Do("");
        Assert.True(Of<FirstPersonController>("Player").enabled);
        Assert.True(O("_AllManager").activeSelf);
        Assert.True(Of<followwer>("Follower").enabled);
        Assert.True(Of<canBuild>("Player").enabled);
        Do("click Player OpenMarket Market", "wait 25");
        Assert.Equal("Market", ParentOf("Camera"));
        Assert.Equal(1.783f, O("Camera").transform.localPosition.x, 3);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void Creator_paints_and_picks_parts_and_the_next_start_loads_the_look()
    {
        // Green is painted before changeType, so it lands on the body. Red is painted after the
        // switch and goes to the hair, which moves to variant 1 and shows FemaleHair2.
        Do("click ColorPicker color 0,1,0,1", "", "click Creator changeType true", "click ColorPicker color 1,0,0,1", "", "click Creator GetGander true", "wait 20");
        var d = Of<PlayerData>("Creator");
        Assert.Equal(new Color(1, 0, 0, 1), d.hair.color);
        Assert.Equal(1, d.hairValue);
        Assert.True(O("FemaleHair2").activeSelf);
        Assert.False(O("FemaleHair1").activeSelf);
        Assert.Equal("Hair", Of<TextMeshProUGUI>("PartName").text);
        Assert.Equal("2", Of<TextMeshProUGUI>("TypeName").text);
        Assert.Equal(1.08f, O("CreatorCam").transform.position.y, 3);
        Do("Mouse1 Mouse_X=100");
        // Dragging with Mouse1 at Mouse_X = 100 turns the model by 10 degrees.
        Assert.Equal(10, O("Model").transform.eulerAngles.y, 1);
        // The scene is rebuilt, and the fresh PlayerData must reload hairValue, hair colour and
        // body colour from the earlier session.
        Scene.Build();
        Do("");
        d = Of<PlayerData>("Creator");
        Assert.Equal(1, d.hairValue);
        Assert.Equal(new Color(1, 0, 0, 1), d.hairColor);
        Assert.Equal(new Color(0, 1, 0, 1), d.body.color);
        Assert.True(O("FemaleHair2").activeSelf);
    }

    [Fact]
    public void Helpers_follow_move_and_show_plates()
    {
        Do("look 2 1 5");
        // The Follower must match the camera's position and rotation after a look.
        Assert.Equal(O("Camera").transform.position.ToString(), O("Follower").transform.position.ToString());
        Assert.Equal(O("Camera").transform.eulerAngles.ToString(), O("Follower").transform.eulerAngles.ToString());
        Do("click Platform ChangePos 1,2,3");
        Assert.Equal("(1.00, 2.00, 3.00)", O("Platform").transform.localPosition.ToString());
        Do("click Pallet CalculatePalette 2");
        // A palette value of 2 shows the first two plates and hides the third.
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => O("PalletPlate" + i).activeSelf));
    }
}
