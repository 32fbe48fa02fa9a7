// The host's part: the scene that Unity would load from the editor, built in code out of the real
// classes of src/ and the stand-ins of stubs/. Missing art is a plain box.
using System;
using System.Linq;
using AVC;
using Photon.Pun;
using TMPro;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Masks are built as 1 &lt;&lt; layer, so Ground's mask is 512 and SnapPoint's is 1024.
    /// </summary>
    public const int PlayerLayer = 8, GroundLayer = 9, SnapLayer = 10, PreviewLayer = 2;
    /// <summary>
    /// Set by Build to the player's camera, which Program's look command turns.
    /// </summary>
    public static GameObject Camera;

    /// <summary>
    /// The parent is set with worldPositionStays false, so x, y and z are local to it.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged", int layer = 0)
    {
        var g = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }
    /// <summary>
    /// Boxes are axis-aligned; a trigger box only raises trigger messages and never stops a body.
    /// </summary>
    static GameObject Box(this GameObject g, float x, float y, float z, bool trigger = false)
    {
        var c = g.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
        return g;
    }
    /// <summary>
    /// AddComponent wakes nothing while Engine is loading, so every field set here is in place
    /// before the first Awake at Loaded.
    /// </summary>
    static GameObject With<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return g;
    }
    static GameObject View(this GameObject g) => g.With<PhotonView>();
    static GameObject Lit(this GameObject g) => g.With<Outline>(o => o.enabled = false);
    /// <summary>
    /// The PhotonView goes on each body because NetworkCare addresses objects by ViewID.
    /// </summary>
    static GameObject Body(this GameObject g, bool kinematic = false) => g.View().With<Rigidbody>(r => r.isKinematic = kinematic);
    /// <summary>
    /// Prefabs are kept by name for Resources.Load and PhotonNetwork.Instantiate and leave the live
    /// scene, so only their copies wake, update or get hit.
    /// </summary>
    static GameObject Prefab(GameObject g)
    {
        Resources.Add(g);
        return g;
    }
    /// <summary>
    /// Hidden objects get no Awake until something calls SetActive(true).
    /// </summary>
    static GameObject Hidden(this GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    public static void Build()
    {
        // Reset clears the scene and holds back Awake until Engine.Loaded at the end.
        Engine.Reset();
        // NetworkCare sends its RPCs through its own PhotonView.
        Make("NetworkCare", null, 0, 0, 0).View().With<NetworkCare>();

        // Prefabs loaded by name.
        Prefab(Make("Log", null, 0, 0, 0, "Log").Box(1, .3f, .3f).Body().Lit());
        var stack = Make("StackParent", null, 0, 0, 0).Box(.4f, .2f, .4f).Body(true);
        stack.GetComponent<Collider>().enabled = false; // off while it waits at the plate slots
        Prefab(stack);
        Prefab(Make("Plank", null, 0, 0, 0, "pickuble").Box(1, .1f, .3f).Body().Lit());
        // Building pieces carry TreeManager, so the same untag and removal calls work on them as
        // on trees.
        GameObject Piece(string name, float x, float y, float z) =>
            Prefab(Make(name, null, 0, 0, 0, "CanDestroy").Box(x, y, z).View().Lit().With<TreeManager>());
        GameObject Preview(string name, float x, float y, float z) => Prefab(Make(name, null, 0, 0, 0, "Untagged", PreviewLayer).Box(x, y, z));
        // Both lists hold Wall then Floor, so index i of one matches index i of the other.
        var pieces = new[] { Piece("Wall", 2, 2, .2f), Piece("Floor", 2, .1f, 2) };
        var previews = new[] { Preview("WallPreview", 2, 2, .2f), Preview("FloorPreview", 2, .1f, 2) };

        // The world.
        Make("Ground", null, 0, -.5f, 0, "Untagged", GroundLayer).Box(60, 1, 60);
        // DoorManager takes this starting rotation in Awake as the closed one.
        Make("Door", null, -3, 1, 3, "Door").Box(1, 2, .2f).View().Lit().With<DoorManager>();
        Make("Tree", null, 3, 1, 3, "Tree").Box(.6f, 2, .6f).View().Lit().With<TreeManager>();
        Make("Piece", null, 1.5f, .5f, 4.5f, "CanDestroy").Box(1, 1, .2f).View().Lit().With<TreeManager>();
        // CutterManager starts a cut once CutterSlot has exactly one child; TempBlue's renderer
        // starts off, and closeTime starts at 0, so Update keeps it off until something raises it.
        var cutter = Make("Cutter", null, -1.5f, .5f, 4.5f, "Cutter").Box(1, 1, 1).View().Lit();
        var cutterSlot = Make("CutterSlot", cutter, 0, .2f, 0).View();
        var tempBlue = Make("TempBlue", cutter, 0, .6f, 0).With<Renderer>(r => r.enabled = false);
        cutter.With<CutterManager>(c => { c.slot = cutterSlot; c.tempBlue = tempBlue.GetComponent<Renderer>(); });
        Make("Box", null, 0, .25f, 1.5f, "pickuble").Box(.5f, .5f, .5f).Body().Lit();
        Make("Log", null, -1, .15f, 2.5f, "Log").Box(1, .3f, .3f).Body().Lit();
        // Plates stand at x = 1.6, 2.0 and 2.4.
        for (int i = 1; i <= 3; i++) Make("Plate" + i, null, 1.2f + .4f * i, .05f, 1.5f, "Plate").Box(.3f, .1f, .3f).Body().Lit();
        // A trigger with no Rigidbody: Physics.Step pairs it only with a box that has a body, such
        // as the player's.
        Make("Platform", null, 0, .05f, -1.6f, "Platform").Box(1, .1f, 1, true).View().With<PosChanger>(p => p.meshPos = p.transform);
        Make("SnapPoint", null, -3.6f, .1f, 0, "Untagged", SnapLayer).Box(.2f, .2f, .2f, true);
        var market = Make("Market", null, 0, 2, -10);
        var pallet = Make("Pallet", null, 8, 0, 8);
        // Three inactive plates stacked 0.1 apart under the pallet.
        pallet.With<plateParentOffline>(p => p.plates = Enumerable.Range(1, 3).Select(i => Make("PalletPlate" + i, pallet, 0, .1f * i, 0).Hidden()).ToArray());

        // The car.
        var car = Make("Car", null, 5, .5f, 0).Box(2, 1, 4).Body(true).With<ArcadeVehicleController>(c => c.enabled = false).With<OwnershipTransfer>();
        // The car's view starts as another client's; OwnershipTransfer.TakeOwner makes it this
        // client's.
        car.GetComponent<PhotonView>().IsMine = false;
        // These trigger areas resolve to the car's kinematic body, so they pair with the player's
        // own body and EmptyAreaCheck sees the player enter and leave.
        GameObject Area(string name, float x, float y, float z, float size) => Make(name, car, x, y, z).View().Box(size, size, size, true).With<EmptyAreaCheck>();
        var seat = Area("Seat1", 0, .5f, .5f, .5f);
        var seat2 = Area("Seat2", 0, .5f, -1, .5f);
        var exits = new[] { Area("Exit1", -2.5f, -.5f, 0, .6f), Area("Exit2", 2.5f, -.5f, 0, .6f) };
        Make("CarDoor", car, -1.1f, 0, 0, "CarDoor").Box(.2f, .8f, 1).Lit().With<InOutCar>(d =>
        {
            d.inPos = seat.transform;
            d.inPos2 = seat2.transform;
            d.outPosses = exits.Select(e => e.transform).ToArray();
            d.controller = car.GetComponent<ArcadeVehicleController>();
        });
        var carCam = Make("CarCam", null, 0, 5, -10).With<ArabaKameraKontrol>(c => c.enabled = false).GetComponent<ArabaKameraKontrol>();

        // The build holder: the preview sits under it.
        var holder = Make("BuildHolder", null, 0, 0, 0);

        // The local player.
        var player = Make("Player", null, 0, 0, 0, "Player", PlayerLayer).Body().With<Animator>()
            .With<FirstPersonController>(f => f.enabled = false);
        // No gravity, and its box below is a trigger, so Physics.Step neither pulls it down nor
        // stops it against solid boxes.
        player.GetComponent<Rigidbody>().useGravity = false;
        // A center one unit up makes the 2-high box span from the feet: y 0 to 2 at the player's
        // origin.
        player.Box(.8f, 2, .8f, true).GetComponent<Collider>().center = Vector3.up;
        var camParent = Make("CamParent", player, 0, 1.3f, 0, "Untagged", PlayerLayer);
        // The camera sits 1.3 up and 0.55 ahead of the player's origin.
        var cam = Camera = Make("Camera", camParent, 0, 0, .55f, "Untagged", PlayerLayer).View();
        var hand = Make("Hand", player, .5f, .6f, .4f).View();
        var logPos = Make("LogPos", player, -.5f, .6f, .4f).View();
        var slotParent = Make("PlateSlots", player, .5f, .8f, -.3f).View();
        // Six slots, Slot0 to Slot5, stacked 0.1 apart.
        var slots = Enumerable.Range(0, 6).Select(i => Make("Slot" + i, slotParent, 0, .1f * i, 0).View()).ToArray();
        // Once canBuild runs, it shows each tool only while its state lasts.
        var axe = Make("Axe", player, .5f, .9f, .4f).Hidden();
        var hammer = Make("Hammer", player, .5f, .9f, .4f).Hidden();
        var destroyHammer = Make("DestroyHammer", player, .5f, .9f, .4f).Hidden();
        var mesh = Make("PlayerMesh", player, 0, 0, 0).View();
        var allManager = Make("_AllManager", player, 0, 0, 0).Hidden();
        var follower = Make("Follower", player, 0, 0, 0).With<followwer>(f => { f.Foll = cam.transform; f.enabled = false; });
        var fpc = player.GetComponent<FirstPersonController>();
        var anim = player.With<NewAnimSystem>(a => { a.FirstPersonController = fpc; a.camParent = camParent.transform; a.fpsCam = cam.transform; a.inFps = true; })
            .GetComponent<NewAnimSystem>();
        player.With<canBuild>(c => c.enabled = false);
        player.With<NCharacterSetup>(s =>
        {
            s._AllManager = allManager; s.playerCam = cam.transform; s.camParent = camParent.transform; s.camRoot = camParent;
            s.followwer = follower.GetComponent<followwer>(); s.canBuild = player.GetComponent<canBuild>();
        });
        player.With<Character>(c =>
        {
            c.cam = cam.transform; c.parent = player.transform; c.characterSetup = player.GetComponent<NCharacterSetup>();
            c.axe = axe; c.hammer = hammer; c.destroyHammer = destroyHammer;
        });
        player.With<Activator>(a =>
        {
            // Mask 1 covers layer 0 only: objects made without a layer are hit, while the player's
            // parts (layer 8) and previews (layer 2) are not.
            a.HitCam = cam.transform; a.layerMask = 1; a.playerAnim = anim; a.PlayerParent = player; a.playerMesh = mesh;
            a.carCam = carCam; a.playerRootCam = camParent.transform; a.firstPersonController = fpc;
        });
        player.With<PickUpMechanic>(p =>
        {
            p.HitCam = cam.transform; p.layerMask = 1; p.hand = hand.transform; p.logPos = logPos.transform;
            p.flingCam = cam; p.plateSlots = slots; p.playerAnim = anim;
        });
        player.With<BuildMod>(b =>
        {
            // groundMask 512 hits only the Ground box.
            b.HitCam = cam.transform; b.groundHitObj = holder; b.groundMask = 1 << GroundLayer; b.playerAnim = anim;
            b.constObjPublic.AddRange(previews); b.constObjNetwork.AddRange(pieces);
        });
        player.With<SnapManager>(s =>
        {
            // Only SnapPoint is on SnapLayer.
            s.layerMask = 1 << SnapLayer; s.buildMod = player.GetComponent<BuildMod>(); s.character = player.GetComponent<Character>();
        });

        // The character creator.
        Make("ColorPicker", null, 0, 0, 0).With<FlexibleColorPicker>();
        TextMeshProUGUI Label(string name) => Make(name, null, 0, 0, 0).With<TextMeshProUGUI>().GetComponent<TextMeshProUGUI>();
        var model = Make("Model", null, 50.7f, 0, -14);
        GameObject[] Parts(GameObject parent, string name, int n) =>
            Enumerable.Range(1, n).Select(i => Make(name + i, parent, 0, 1, 0)).ToArray();
        var male = Make("MaleMesh", model, 0, 0, 0);
        var female = Make("FemaleMesh", model, 0, 0, 0);
        Material Mat(string name, float r, float g, float b) => new Material { name = name, color = new Color(r, g, b, 1) };
        Make("Creator", null, 0, 0, 0).With<PlayerData>(d =>
        {
            d.body = Mat("Body", 1, .8f, .6f); d.hair = Mat("Hair", .3f, .2f, .1f); d.shirt = Mat("Shirt", 0, 0, 1);
            d.pants = Mat("Pants", .2f, .2f, .2f); d.shoes = Mat("Shoes", 0, 0, 0);
            // Color is a struct, so these fields hold copies of the material colours as they are
            // now.
            d.bodyColor = d.body.color; d.hairColor = d.hair.color; d.shirtColor = d.shirt.color; d.pantsColor = d.pants.color; d.shoesColor = d.shoes.color;
            d.cam = Make("CreatorCam", null, 50.81f, .22f, -16.01f).transform; d.player = model.transform;
            d.maleMesh = male; d.womenMesh = female; d.changeMeshBtn = Make("ChangeMeshBtn", null, 0, 0, 0);
            // Each variant is a child of its mesh at local (0, 1, 0), numbered from 1, e.g.
            // MaleHair1 to MaleHair3.
            d.maleHairs = Parts(male, "MaleHair", 3); d.maleShirts = Parts(male, "MaleShirt", 2);
            d.womenHairs = Parts(female, "FemaleHair", 3); d.womenShirts = Parts(female, "FemaleShirt", 2);
            d.partName = Label("PartName"); d.typeName = Label("TypeName"); d.colorName = Label("ColorName");
        });

        // Awake now goes to every active object and its active children; hidden tools, pallet
        // plates and _AllManager stay unwoken.
        Engine.Loaded();
    }
}
