/*
 * Each decorative component is built on a bare object, stepped through frames of a fixed length,
 * and checked against the positions, texture offsets and text it should produce after that time.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Job 16: the decorative components move their objects as their code says.</summary>
public class MotionTests : GameTest
{
    /// <summary>
    /// The position is set before the component is added, so it is already in place when the
    /// component attaches.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        var thing = new GameObject(name);
        thing.transform.localPosition = new Vector3(x, y, z);
        return thing.AddComponent<T>();
    }

    static Vector3 At(string name) => Find(name).transform.localPosition;

    [Fact]
    public void MovingComponentsStepTheirObjects()
    {
        EngineHost.Build(() =>
        {
            // The arrow goes from y 0.5 to 0.42 in a 0.1 s frame, so it drops 0.8 per second. The
            // loop then shows that it stays between 0.1 and 0.5 and jumps back up at least once.
            Make<ArrowMove>("Arrow", 0, 0.5f).aq = true;
            Make<GridCapMove>("GridCap", 81.9f);
            Make<MoveLeftRight>("Cloud", -49.5f);
            var cam = Make<MoveVideoCam>("VideoCam");
            // The camera uses its own transform as the stand, and after 0.1 s it is at x 0.1 and y
            // 0.05, i.e. 1 and 0.5 units per second.
            cam.Shtativ = cam.transform;
            cam.MoveRight = cam.FlyUp = true;
            Make<Renderer>("Water").gameObject.AddComponent<TEST_WaterScroll>();
            Make<TextMesh>("Digits").gameObject.AddComponent<TextNodeScript>().TextLabel = Get<TextMesh>("Digits");
            Make<CameraBreathScript>("Breath");
        });
        EngineHost.Frame(0.1f);
        Assert.Equal(0.42f, At("Arrow").y, 4);
        Assert.Equal(16.1f, At("GridCap").x, 4);
        Assert.Equal(80f, At("Cloud").x);
        Assert.Equal((0.1f, 0.05f), (At("VideoCam").x, At("VideoCam").y));
        Assert.Equal(0.05f, Get<Renderer>("Water").material.mainTextureOffset.y, 5);
        Assert.Matches("^[0-8]{8}$", Get<TextMesh>("Digits").text);
        // One frame gives a depth of 7·sin(0.45°) and a tilt of 1.5·sin(1.5°).
        Assert.Equal(7 * Math.Sin(0.45 * Math.PI / 180), At("Breath").z, 3);
        Assert.Equal(1.5 * Math.Sin(1.5 * Math.PI / 180), Find("Breath").transform.localRotation.eulerAngles.x, 3);
        bool looped = false;
        for (int i = 0; i < 20; i++)
        {
            float before = At("Arrow").y;
            EngineHost.Frame(0.1f);
            looped |= At("Arrow").y > before;
            Assert.InRange(At("Arrow").y, 0.1f, 0.5f);
        }
        Assert.True(looped);
    }

    [Fact]
    public void SpritesNodesAndBlocksFollowTheirRules()
    {
        EngineHost.Build(() =>
        {
            Make<Camera>("MainCamera", 10).gameObject.tag = "MainCamera";
            Make<SpriteLookToCamera>("Sprite");
            var box = Make<SphereBoxScript>("SphereBox");
            var node = Make<NodeScript>("Node", 2);
            node.SphereBoxDATA = box;
            node.RootP0 = box.transform;
            node.EndPos = new GameObject("End");
            node.EndPos.transform.localPosition = new Vector3(6, 4, 0);
            Make<BlockApearScript>("Block").transform.localScale = new Vector3(0, 0, 0);
        });
        // A frame of 0.75π seconds brings the sphere phase to 0.5, so the node sits halfway from
        // (2, 0) to the end (6, 4), at (4, 2).
        EngineHost.Frame(0.75f * (float)Math.PI);
        Assert.Equal(90f, Find("Sprite").transform.rotation.eulerAngles.y, 3);
        Assert.Equal(0.5f, Get<SphereBoxScript>("SphereBox").Phase, 4);
        Assert.Equal(4f, At("Node").x, 3);
        Assert.Equal(2f, At("Node").y, 3);
        // A block that starts at zero scale grows to full size.
        Assert.Equal(1f, Find("Block").transform.localScale.x);

        Find("Block").SendMessage("NeedToDestroy", SendMessageOptions.DontRequireReceiver);
        // After NeedToDestroy the scale falls by 1 per second, reaching 0.5 after five 0.1 s
        // frames, and the object is gone within six more.
        EngineHost.Frames(5, 0.1f);
        Assert.Equal(0.5f, Find("Block").transform.localScale.x, 4);
        EngineHost.Frames(6, 0.1f);
        Assert.Null(Find("Block"));
    }
}
