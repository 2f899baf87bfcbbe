// The four scenes in build order, built from the fewest objects that their scripts look up or
// bind, with the fields set as the Inspector would. Cameras look straight down.
using System;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly Vector3 zero = Vector3.zero, up = Vector3.up;

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// The parent is attached with worldPositionStays false and the position is set afterwards, so
    /// every position given here is in world space, parent or not; activation comes last, and a
    /// null tag leaves the default tag.
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null, bool active = true, string tag = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform, false);
        g.transform.position = position;
        g.SetActive(active);
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>
    /// Sizes are in the object's local units, and a box is a trigger unless trigger is false; the
    /// weight gets one of each.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger = true)
    {
        var b = g.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    static GameObject Trigger(string name, Vector3 position, GameObject parent, float size = 2)
    {
        var g = Make(name, position, parent);
        Box(g, V(size, size, size));
        return g;
    }

    // Path nodes stand taller than the triggers around them, so a tap finds the node.
    static void Node(string name, Vector3 position, GameObject parent)
    {
        var g = Make(name, position, parent, tag: "nodes");
        g.layer = LayerMask.NameToLayer("path");
        Box(g, V(2, 4, 2));
    }

    /// <summary>
    /// Turning 90 degrees about x points the camera's forward down and its up along world +z, so
    /// screen up matches world +z in every scene.
    /// </summary>
    static GameObject Cam(Vector3 position, float size)
    {
        var g = Make("camera", position, tag: "MainCamera");
        g.transform.rotation = Quaternion.Euler(90, 0, 0);
        g.AddComponent<Camera>().orthographicSize = size;
        return g;
    }

    /// <summary>
    /// Each sprite pair is ordered off then on, and each slider calls its matching volume setter on
    /// every change, as an Inspector On Value Changed entry would.
    /// </summary>
    static audiomanager Audio()
    {
        var a = Make("audio", zero).AddComponent<audiomanager>();
        a.music = new[] { new Sprite { name = "music-off" }, new Sprite { name = "music-on" } };
        a.sfx = new[] { new Sprite { name = "sfx-off" }, new Sprite { name = "sfx-on" } };
        a.musicButton = Make("musicbutton", zero, a.gameObject).AddComponent<Image>();
        a.sfxButton = Make("sfxbutton", zero, a.gameObject).AddComponent<Image>();
        a.musicAndSfxSlider = true;
        a.musicSlider = Make("musicslider", zero, a.gameObject).AddComponent<Slider>();
        a.sfxSlider = Make("sfxslider", zero, a.gameObject).AddComponent<Slider>();
        a.musicSlider.onValueChanged += _ => a.setMusicvolume();
        a.sfxSlider.onValueChanged += _ => a.setSfxvolume();
        return a;
    }

    static void Loader(int level, bool levelLoading)
    {
        var g = Make("loader", zero);
        // Only loaders with levelLoading get an Animator, and it is disabled, so Unity does not
        // update it.
        if (levelLoading) g.AddComponent<Animator>().enabled = false;
        var l = g.AddComponent<LevelLoader>();
        l.level = level;
        l.levelLoading = levelLoading;
        l.romanNumbers = new[] { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };
        l.loadingScene = Make("loading", zero, active: false);
        Make("chapter", zero, l.loadingScene).AddComponent<Text>();
        l.Slider = Make("bar", zero, l.loadingScene).AddComponent<Image>();
        l.Slider.fillAmount = 0;
    }

    /// <summary>
    /// In Unity a trigger reports a collider only when one of the pair has a Rigidbody; a kinematic
    /// one keeps physics from moving the player, which the pathfinding components move instead.
    /// </summary>
    static PlayerController Player(string name, Vector3 position, GameObject parent, GameObject particle, bool active = true)
    {
        var g = Make(name, position, parent, active, "player");
        Make(name + "model", position, g).AddComponent<Animator>();
        g.AddComponent<AIDestinationSetter>();
        g.AddComponent<AIPath>();
        g.AddComponent<Rigidbody>().isKinematic = true;
        Box(g, Vector3.one, false);
        var p = g.AddComponent<PlayerController>();
        p.particle = particle;
        return p;
    }

    /// <summary>
    /// The new() constraint matches AddComponent's. Only the two handle types get an axis, and it
    /// is up.
    /// </summary>
    static T Turner<T>(GameObject g) where T : MonoBehaviour, new()
    {
        var t = g.AddComponent<T>();
        if (t is handleToRotate h) h.axis = up;
        if (t is handleToRotatey y) y.axis = up;
        return t;
    }

    public static void Menu()
    {
        Cam(V(0, 50, 0), 5);
        var audio = Audio();
        // The menu's loader leads to LevelSelect, build index 1.
        Loader(1, false);
        var settings = Make("settings", zero, active: false);
        // musicsetting gets musicb true and sfxsetting false; both hold the audio manager's two
        // button images.
        foreach (bool music in new[] { true, false })
        {
            var g = Make(music ? "musicsetting" : "sfxsetting", zero, settings);
            g.AddComponent<Image>();
            var s = g.AddComponent<settingButton>();
            s.musicb = music;
            s.music = audio.musicButton;
            s.sfx = audio.sfxButton;
        }
    }

    public static void Story()
    {
        Cam(V(0, 50, 0), 10);
        Loader(1, true);
        var prince = Make("prince", V(-5, 0, 0));
        prince.AddComponent<Animator>();
        var p = prince.AddComponent<princeAnimaton>();
        p.running = p.prince = true;
        var rig = Make("dragonrig", V(5, 10, 0));
        rig.AddComponent<Animator>().enabled = false;
        var dragon = Make("dragon", V(5, 10, 0), rig);
        dragon.AddComponent<Animator>();
        dragon.AddComponent<swooshsound>();
        // The dragon hangs at y 10 under a rig whose Animator is disabled, and gravity is off on
        // its Rigidbody, so physics alone does not pull it down to the 20-by-20 solid ground.
        dragon.AddComponent<Rigidbody>().useGravity = false;
        Box(dragon, Vector3.one, false);
        dragon.AddComponent<princeAnimaton>().running = true;
        Box(Make("ground", zero), V(20, 1, 20), false);
        var enemyRig = Make("enemyrig", V(0, 5, 5));
        enemyRig.AddComponent<Animator>().enabled = false;
        var enemy = Make("enemy", V(0, 5, 5), enemyRig);
        enemy.AddComponent<Animation>();
        enemy.AddComponent<enemyAnimation>();
    }

    // The wheel's pedestal N sits 36°·N round from the front, so turning the wheel by -36°·N
    // brings it to the cube in front of the player.
    public static void LevelSelect()
    {
        Cam(V(0, 50, -5), 15);
        Audio();
        Make("astar", zero).AddComponent<AstarPath>();
        Make("swipe", zero).AddComponent<SwipeDetector>().minDistanceForSwipe = 50;
        // Loader(2, true) leads to Level, build index 2. The swipe threshold of 50 pixels is met
        // by Program's swipe command, which drags 200.
        Loader(2, true);
        // The three panels start hidden and keep this order in panel1 to panel3: rate, offer,
        // exit.
        var panels = new[] { "rate", "offer", "exit" }.Select(n => Make(n, zero, active: false)).ToArray();
        var menu = Make("menu", zero).AddComponent<panelHandler>();
        menu.panel = panels;
        menu.swipeTutorial = Make("swipetutorial", zero, active: false);
        menu.camera = Make("endcamera", zero, active: false);
        var gate = Make("gate", V(0, 0, -13)).AddComponent<ParticleSystem>();
        var gears = new[] { Make("gear", V(-6, 0, 6)), Make("lgear", V(6, 0, 6)) };
        // The wheel's handleToRotate and its levelSelector share this one gears array.
        foreach (var g in gears) Turner<handleToRotate>(g).levelSelect = true;
        var wheel = Make("wheel", zero);
        Box(wheel, V(2, 1, 2), false);
        var turn = Turner<handleToRotate>(wheel);
        turn.levelSelect = turn.handle = true;
        turn.gears = gears;
        var selector = wheel.AddComponent<levelSelector>();
        selector.gears = gears;
        selector.gate = gate;
        selector.panel1 = panels[0];
        selector.panel2 = panels[1];
        selector.panel3 = panels[2];
        // Pedestal i is a child of the wheel at radius 10: i = 0 sits at (0, 0, -10), where the
        // cube is, and i = 1 at about (-5.88, 0, -8.09); as children, the pedestals follow the
        // wheel when it turns.
        for (int i = 0; i < 10; i++)
        {
            float a = 36 * i * Mathf.Deg2Rad;
            var pedestal = Trigger(i.ToString(), V(-10 * MathF.Sin(a), 0, -10 * MathF.Cos(a)), wheel);
            var s = pedestal.AddComponent<startGame>();
            s.particle = Make("particle" + i, pedestal.transform.position, pedestal, false);
            s.crystel = Make("crystal" + i, pedestal.transform.position, pedestal, false);
        }
        // The player starts at z -16 on the same line, with the gate at -13 between it and the
        // cube at -10.
        Player("player", V(0, 0, -16), null, null).levelSelect = true;
        Make("cube", V(0, 0, -10), tag: "cube");
    }

    public static void Level()
    {
        var placer = Cam(V(0, 50, 0), 24).AddComponent<cameraplacer>();
        var image = Make("image", zero, tag: "image").AddComponent<Image>();
        // The image starts opaque black and the toast fully transparent white, and each has the
        // tag matching its name.
        image.color = new Color(0, 0, 0, 1);
        Make("toast", zero, tag: "toast").AddComponent<Image>().color = new Color(1, 1, 1, 0);
        // The conpanel holder stays active, while its continue child, held by the placer, starts
        // hidden with revivetext, video and a hidden fail inside.
        var panel = Make("continue", zero, Make("conpanel", zero, tag: "conpanel"), false);
        placer.continuePanel = panel;
        Make("revivetext", zero, panel);
        placer.videobtndialog = Make("video", zero, panel);
        Make("fail", zero, panel, false);
        Make("astar", zero).AddComponent<AstarPath>();
        Audio();
        Loader(1, false);
        var tutorial = Make("tutorial", zero, active: false);
        var chapter = Make("chapter1", zero, active: false);
        // Entry 0 is the tutorial; entries 1 to 10 (levels 0 to 9) are chapter I, as the other
        // chapters' layouts are scene content.
        T[] Levels<T>(T tutorialEntry, T chapterEntry) => new[] { tutorialEntry }.Concat(Enumerable.Repeat(chapterEntry, 10)).ToArray();
        // Each array has 11 entries, so index 0 is the tutorial and 1 to 10 share chapter I; for
        // chapter I, camera1 is at (100, 50, 0) and camera3 at (100, 50, -4), the point the
        // tutorial's fade moves the camera to.
        placer.levels = Levels(tutorial, chapter);
        placer.camera1Positions = Levels(Make("cam1tut", V(0, 50, 0)).transform, Make("cam1ch", V(100, 50, 0)).transform);
        placer.camera3position = Levels(Make("cam3tut", V(20, 50, 0)).transform, Make("cam3ch", V(100, 50, -4)).transform);
        // Both levels start hidden, and the tutorial's fade is given chapter as its next object.
        Tutorial(tutorial, image.gameObject, chapter);
        Chapter(chapter);
    }

    // Hints, the rotate demo and the fade into chapter I, along the x axis.
    static void Tutorial(GameObject t, GameObject image, GameObject next)
    {
        Player("tplayer", zero, t, Make("tmarker", zero, t));
        // Nodes sit every 8 units along x up to 40: hints on nodes 1 to 3 (x 8, 16 and 24), the
        // swoosh on node 4 at x 32 and the fade on node 5 at x 40.
        for (int i = 1; i <= 5; i++) Node("tnode" + i, V(8 * i, 0, 0), t);
        // Slot 0 of each array stays unused, so an index is the hint's number.
        var message = new GameObject[4];
        var hint = new GameObject[4];
        var hand = new GameObject[4];
        // Each hand sits under its hint, so it hides with the hint's trigger.
        for (int i = 1; i <= 3; i++)
        {
            message[i] = Make("msg" + i, zero, t, false);
            hint[i] = Trigger("hint" + i, V(8 * i, 0, 0), t);
            hand[i] = Make("hand" + i, zero, hint[i], false);
        }
        // first, weight and text are each set on exactly one hint, 1, 2 and 3 in that order; hints
        // 1 and 2 also get the next hint's message and hand, and hint 3 gets none.
        for (int i = 1; i <= 3; i++)
        {
            var h = hint[i].AddComponent<tutorial>();
            h.first = i == 1;
            h.weight = i == 2;
            h.text = i == 3;
            h.textTime = 2;
            h.cmessage = message[i];
            h.hand = hand[i];
            h.next = i < 3;
            if (h.next)
            {
                h.nextmessage = message[i + 1];
                h.nexthand = hand[i + 1];
            }
        }
        var demo = Make("demo", zero, t, false);
        var swoosh = Trigger("swoosh", V(32, 0, 0), t).AddComponent<swooshsound>();
        swoosh.first = true;
        swoosh.rotateDemo = demo;
        // The handle beside node 4 is a larger trigger of side 3, with its knob 2 below it and its
        // platform 6 further along z.
        var handle = Trigger("thandle", V(32, 0, 6), t, 3);
        var h2 = Turner<handleToRotate>(handle);
        h2.handle = h2.hideRotateDemo = true;
        h2.rotateDemo = demo;
        h2.handel = Make("tknob", V(32, -2, 6), handle);
        h2.origin = up;
        h2.hide = V(0, -2, 0);
        h2.plateform = Make("tplatform", V(32, 0, 12), t);
        Turner<handleToRotate>(h2.plateform);
        var fade = Trigger("fade", V(40, 0, 0), t).AddComponent<objectEnabling>();
        // The fade holds the black image and goes from the tutorial, as current, to chapter I, as
        // next; its camera move waits 3.4 seconds and then takes 1.
        fade.fading = true;
        fade.eObject = image;
        fade.current = t;
        fade.next = next;
        // Brings chapter I into view when it shows.
        var view = fade.gameObject.AddComponent<cameraPosition>();
        view.newPosition = V(100, 50, -4);
        view.delay = 3.4f;
        view.time = 1;
    }

    // Spur k of chapter I leaves the centre (100, 0, 0) at k·22.5°.
    static Vector3 Spur(int k, float r) => V(100 + r * MathF.Sin(k * 22.5f * Mathf.Deg2Rad), 0, r * MathF.Cos(k * 22.5f * Mathf.Deg2Rad));

    /// <summary>
    /// A button is a path node and a trigger at the same point, radius 20 on spur k, with a
    /// disabled Animator. animation stays on unless a caller turns it off, as the door, slow and
    /// teleport buttons do. button, handbutton and rotbutton get objects 5 further out, at radius
    /// 25.
    /// </summary>
    static objectEnabling Button(string name, int k, GameObject c)
    {
        Node("node" + name, Spur(k, 20), c);
        var g = Trigger(name, Spur(k, 20), c);
        var e = g.AddComponent<objectEnabling>();
        e.anim = g.AddComponent<Animator>();
        e.anim.enabled = false;
        e.animation = true;
        return e;
    }

    // Every mechanic at the end of its own spur from the centre, where the player starts.
    static void Chapter(GameObject c)
    {
        // Spur(0, 0) is the centre (100, 0, 0). At radius 20, spur 0 ends at (100, 0, 20), spur 4
        // at (120, 0, 0) and spur 8 at (100, 0, -20); spurs 0 to 15 are all used, and spur 0 has a
        // checkpoint at 10 before the trap at 20.
        var marker = Make("marker", Spur(0, 0), c);
        // player and player2 share this marker.
        var player = Player("player", Spur(0, 0), c, marker);
        Node("nodecenter", Spur(0, 0), c);
        Node("nodesave", Spur(0, 10), c);
        Trigger("checkpoint", Spur(0, 10), c).AddComponent<savePoint>();
        Node("nodetrap", Spur(0, 20), c);
        Trigger("trap", Spur(0, 20), c).tag = "dead";
        Node("nodespikes", Spur(1, 20), c);
        Trigger("spikes", Spur(1, 20), c).tag = "dead";
        Node("nodelift", Spur(2, 20), c);
        var l = Trigger("lift", Spur(2, 20), c, 3).AddComponent<lift>();
        l.height = 1;
        l.time = 2;

        var button = Button("button", 3, c);
        button.eObject = Make("plateformrotating", Spur(3, 25), c);
        button.height = 3;
        var hand = Button("handbutton", 5, c);
        hand.useHand = true;
        hand.eObject = Make("plateformhand", Spur(5, 25), c);
        hand.height = 2;
        var rotate = Button("rotbutton", 6, c);
        rotate.rotate = rotate.y = true;
        rotate.angle = 90;
        rotate.eObject = Make("bridge", Spur(6, 25), c);
        var door = Button("doorbutton", 7, c);
        door.use = true;
        door.animation = false;
        // The door's solid 1-by-3-by-1 box starts disabled, so at first it blocks nothing.
        door.obj = Box(Make("door", Spur(7, 25), c), V(1, 3, 1), false);
        door.obj.enabled = false;
        var slow = Button("slowbutton", 9, c);
        slow.slow = true;
        slow.animation = false;
        var teleport = Button("teleport", 13, c);
        teleport.teleport = true;
        teleport.animation = false;
        teleport.oldplayer = player.gameObject;
        // player2 starts hidden at (100, 0, 40), which is spur 0 at radius 40, past the trap.
        teleport.newplayer = Player("player2", V(100, 0, 40), c, marker, false).gameObject;

        // The weight rests on a shelf over the player's spot; launched, it falls into its trigger.
        Node("nodeweight", Spur(4, 20), c);
        var weight = Make("weight", Spur(4, 20) + V(0, 5, 0), c, tag: "weight");
        // The trigger box, offset 5 down, lies at the player's spot on spur 4. The solid unit box
        // rests on the shelf: its bottom is at 5 - 0.5 = 4.5, and the shelf's top is at 4 + 0.5 =
        // 4.5.
        Box(weight, V(3, 3, 3)).center = V(0, -5, 0);
        Box(weight, Vector3.one, false);
        weight.AddComponent<Rigidbody>();
        var drop = weight.AddComponent<weightdrop>();
        drop.forceInX = 6;
        drop.forceInY = 2;
        Box(Make("shelf", Spur(4, 20) + V(0, 4, 0), c), Vector3.one, false);
        // The landing trigger is 7.4 further out than the weight, at (127.4, 0, 0), and its
        // platform sits at radius 33 with height 2.
        var landing = Trigger("weighttrigger", Spur(4, 27.4f), c, 3).AddComponent<objectEnabling>();
        landing.eObject = Make("plateformweight", Spur(4, 33), c);
        landing.height = 2;

        var handle = Make("handle", Spur(8, 23), c);
        // From the handle at (100, 0, -23), this box, offset 1.5 along z, reaches from z -24.5 to
        // -18.5, taking in nodehandle at z -20.
        Box(handle, V(3, 2, 6)).center = V(0, 0, 1.5f);
        var h = Turner<handleToRotate>(handle);
        h.handle = true;
        h.handel = Make("knob", Spur(8, 23) + up, handle);
        h.origin = up;
        h.hide = V(0, -2, 0);
        h.plateform = Make("platform", Spur(8, 28), c);
        Turner<handleToRotate>(h.plateform);
        Node("nodehandle", Spur(8, 20), c);
        var handle2 = Make("handle2", Spur(12, 23), c);
        // Spur 12 points along -x, so handle2 stands at about (77, 0, 0); its box, offset 1.5
        // along x, covers x 75.5 to 81.5 and with it nodehandle2 at about (80, 0, 0).
        Box(handle2, V(6, 2, 3)).center = V(1.5f, 0, 0);
        var h2 = Turner<handleToRotatey>(handle2);
        h2.handle = true;
        h2.plateform = Make("platform2", Spur(12, 28), c);
        Turner<handleToRotate>(h2.plateform);
        Node("nodehandle2", Spur(12, 20), c);

        Node("nodeplate", Spur(10, 20), c);
        var plate = Trigger("plate", Spur(10, 20), c).AddComponent<multipleplateform>();
        // The arrays go by index: stepa at radius 25 with height 2 and timeintervel 0, and stepb
        // at 28 with height 4 and timeintervel 1.
        plate.eObject = new[] { Make("stepa", Spur(10, 25), c), Make("stepb", Spur(10, 28), c) };
        plate.height = new[] { 2f, 4f };
        plate.timeintervel = new[] { 0f, 1f };
        Node("nodestone", Spur(11, 20), c);
        Node("nodestone2", Spur(11, 24), c);
        var stone = Trigger("stone", Spur(11, 20), c).AddComponent<stonemover>();
        // The first target lies over nodestone2 at radius 24, and the second at 28.
        stone.target = new[] { Make("stonet1", Spur(11, 24), c).transform, Make("stonet2", Spur(11, 28), c).transform };
        stone.speed = 4;

        Node("nodecamera", Spur(14, 20), c);
        var camera = Trigger("camtrigger", Spur(14, 20), c).AddComponent<cameraPosition>();
        camera.newPosition = V(100, 50, 10);
        camera.time = 1;
        camera.delay = 0.5f;
        camera.rotateCamera = camera.reset = camera.useDragon = true;
        camera.angle = 30;
        camera.returnTime = 2;
        camera.dragon = Make("dragon2", Spur(14, 26), c, false);
        Node("nodegoal", Spur(15, 20), c);
        // The goal gate starts hidden, 4 beyond the goal trigger.
        Trigger("goal", Spur(15, 20), c).AddComponent<levelcomplete>().gate = Make("goalgate", Spur(15, 24), c, false);

        // Traps and effects beside the spurs.
        var arrows = Make("arrows", V(130, 0, -20), c).AddComponent<killingprops>();
        arrows.z = arrows.fast = true;
        arrows.distance = -30;
        // The arrow prop starts hidden at the arrows' start point, tagged dead, with a unit
        // trigger box.
        arrows.prop = Make("arrow", V(130, 0, -20), c, false, "dead");
        Box(arrows.prop, Vector3.one);
        arrows.reference = Make("arrowstart", V(130, 0, -20), c).transform;
        // The slow button was made before the arrows, so its eObject is set only here.
        slow.eObject = arrows.gameObject;
        // The three props stand at y 3 over x 130, 135 and 140, and only the first is tagged dead;
        // the other two sit above the rock and the blade at y 0.
        foreach (var (name, x, tag) in new[] { ("shuriken", 130, "dead"), ("shuriken2", 135, "Untagged"), ("pasted__pCylinder3", 140, "Untagged") })
        {
            var g = Trigger(name, V(x, 3, 10), c, 1);
            g.tag = tag;
            g.AddComponent<Rigidbody>().isKinematic = true;
            var s = g.AddComponent<shuriken>();
            s.y = s.movement = true;
            s.time = 1;
            s.basevalue = 2.5f;
        }
        Box(Make("rock", V(135, 0, 10), c, tag: "rock"), Vector3.one, false);
        Box(Make("blade", V(140, 0, 10), c, tag: "shurikin"), Vector3.one, false);
        var follower = Make("follower", V(100, 10, -10), c).AddComponent<playerfollower>();
        follower.target = player.transform;
        follower.offset = V(0, 5, -5);
        // zfollower is given the player's GameObject, while follower takes its transform.
        Make("zfollower", V(100, 30, -10), c).AddComponent<CompleteCameraController>().player = player.gameObject;
        Make("diamond", V(140, 2, -10), c).AddComponent<floatingDiamond>();
        Make("kunai", V(145, 2, -10), c).AddComponent<KunaiRotation>().ySpeed = 90;
        var light = Make("light1", V(150, 2, -10), c);
        light.AddComponent<Light>();
        light.AddComponent<lightScript>();
        light = Make("light2", V(155, 2, -10), c);
        light.AddComponent<Light>();
        light.AddComponent<lightScriptLong>();
    }
}
