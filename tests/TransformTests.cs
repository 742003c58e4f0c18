/*
 * Checks an agent's Transform from Lua: defaults before binding, world and local access, children
 * by slash-separated path, directions, point conversion and a tweened child rotation stepped by
 * hand. Near compares vectors to three decimals, so values like 0.866 pass within rounding.
 */
using QuariNex.Tweening;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TransformTests : LuaTest
    {
        [Fact]
        public void CallsBeforeBindGiveDefaults()
        {
            // Agent 99 does not exist so Bind fails, and each getter here is expected to return
            // zero, the Quaternion with all four parts zero rather than the identity.
            var r = Lua(@"local t = CreateAgent().Transform return t.Bind(99), t.GetPosition(), t.GetRotation(), t.GetChildDirection('', 0),
                t.TransformPoint('', 1, 2, 3), t.InverseTransformPoint('Arm', 1, 2, 3)");
            Assert.Equal(new object[] { false, Vector3.zero, new Quaternion(), Vector3.zero, Vector3.zero, Vector3.zero }, r);
        }

        [Fact]
        public void SetsPositionInWorldAndUnderAParent()
        {
            // Base sits at (10, 0, 0) without rotation or scale, so world (11, 2, 3) is local (1,
            // 2, 3) and local (1, 0, 0) is world (11, 0, 0).
            var r = Lua(@"local a, go = Entity('Mover')
                local base = GameObject('Base') base.transform.position = Vector3(10, 0, 0)
                go.transform.parent = base.transform
                a.Transform.SetPosition(11, 2, 3)
                local position, localPosition = a.Transform.GetPosition(), a.Transform.GetLocalPosition()
                a.Transform.SetLocalPosition(1, 0, 0)
                return position, localPosition, a.Transform.GetPosition()");
            Near(11, 2, 3, r[0]);
            Near(1, 2, 3, r[1]);
            Near(11, 0, 0, r[2]);
        }

        [Fact]
        public void RotatesScalesAndTurnsAroundAPoint()
        {
            // (0, 0.7071, 0, 0.7071) is 90 degrees about y; 30 about x gives x = sin 15, w = cos
            // 15; ChangeScale adds per axis, (1, 2, 3) + (0.5, 0, -1) = (1.5, 2, 2); (1, 0, 0)
            // turned 90 about y around the origin lands at (0, 0, -1) and turns the entity too;
            // after 90 about z, up is -x; (0, -1, 0) lies 180 degrees from world Y.
            var r = Lua(@"local t = Entity('Spinner').Transform
                t.SetRotation(0, 0.70710678, 0, 0.70710678)
                local euler = t.GetEulerAngles()
                t.SetEulerAngles(30, 0, 0)
                local rotation = t.GetRotation()
                t.SetScale(1, 2, 3) t.ChangeScale(Vector3(0.5, 0, -1))
                t.SetEulerAngles(0, 0, 0) t.SetPosition(1, 0, 0)
                t.RotateAround(Vector3(0, 0, 0), Vector3(0, 1, 0), 90)
                local position, turned = t.GetPosition(), t.GetEulerAngles()
                t.SetEulerAngles(0, 0, 90)
                return euler, rotation, t.GetScale(), position, turned, t.GetUp(),
                    t.GetEngularWithHorizontalPanel(), t.GetEngularWithWorldY(0, -1, 0)");
            Near(0, 90, 0, r[0]);
            var rotation = (Quaternion)r[1];
            Assert.Equal(0.258819, rotation.x, 4);
            Assert.Equal(0.965926, rotation.w, 4);
            Near(1.5f, 2, 2, r[2]);
            Near(0, 0, -1, r[3]);
            Near(0, 90, 0, r[4]);
            Near(-1, 0, 0, r[5]);
            Assert.Equal(90, (double)r[6], 3);
            Assert.Equal(180, (double)r[7], 3);
        }

        [Fact]
        public void ShowsAndHidesTheEntityAndAChild()
        {
            // Calls naming a missing child must pass without error, since the chunk goes on to
            // return the four states.
            var r = Lua(@"local a, go = Entity('Lamp')
                local bulb = GameObject('Bulb') bulb.transform.parent = go.transform
                a.Transform.Hide() local hidden = go.activeSelf
                a.Transform.Show()
                a.Transform.HideChild('Bulb') local childHidden = bulb.activeSelf
                a.Transform.ShowChild('Bulb') a.Transform.ShowChild('Nowhere') a.Transform.HideChild('Nowhere')
                return hidden, go.activeSelf, childHidden, bulb.activeSelf");
            Assert.Equal(new object[] { false, true, false, true }, r);
        }

        [Fact]
        public void MovesTurnsScalesAndAimsChildrenByPath()
        {
            // A trailing false means world space, otherwise local. Robot is at x 5, so Arm local
            // (1, 0, 0) is world (6, 0, 0) and Hand at world (6, 1, 0) is local (0, 1, 0); world
            // identity under an Arm turned 90 about y reads locally as 270; Arm scaled by 2 puts
            // Hand at world (6, 2, 0); looking along +z gives euler zero; a missing path gives
            // zero.
            var r = Lua(@"local a, go = Entity('Robot')
                go.transform.position = Vector3(5, 0, 0)
                local arm, hand = GameObject('Arm'), GameObject('Hand')
                arm.transform.parent = go.transform hand.transform.parent = arm.transform
                local t = a.Transform
                t.SetChildPosition('Arm', Vector3(1, 0, 0))
                local armWorld = t.GetChildPosition('Arm', false)
                t.SetChildPosition('Arm/Hand', Vector3(6, 1, 0), false)
                local handLocal = t.GetChildPosition('Arm/Hand')
                t.SetChildEulerAngles('Arm', Vector3(0, 90, 0))
                local handWorldEuler = t.GetChildEulerAngles('Arm/Hand', false)
                t.SetChildRotation('Arm/Hand', 0, 0, 0, 1, false)
                local handLocalEuler = t.GetChildEulerAngles('Arm/Hand')
                t.SetChildScale('Arm', Vector3(2, 2, 2))
                t.SetChildLookAt('Arm', Vector3(6, 0, 5))
                return armWorld, handLocal, handWorldEuler, handLocalEuler, t.GetChildPosition('Arm/Hand', false),
                    t.GetChildEulerAngles('Arm', false), t.GetChildPosition('Arm/Nope')");
            Near(6, 0, 0, r[0]);
            Near(0, 1, 0, r[1]);
            Near(0, 90, 0, r[2]);
            Near(0, 270, 0, r[3]);
            Near(6, 2, 0, r[4]);
            Near(0, 0, 0, r[5]);
            Near(0, 0, 0, r[6]);
        }

        [Fact]
        public void RotateChildAroundEndsAtTheSameAngleWithAndWithoutTween()
        {
            Lua(@"local a, go = Entity('Gate')
                for _, name in ipairs({ 'Leaf', 'TweenLeaf' }) do
                    local leaf = GameObject(name) leaf.transform.parent = go.transform
                    leaf.transform.localPosition = Vector3(1, 0, 0)
                end
                calls = 0
                t = a.Transform
                t.RotateChildAround('Leaf', Vector3(0, 0, 0), Vector3(0, 1, 0), 30, 90, false)
                t.RotateChildAround('TweenLeaf', Vector3(0, 0, 0), Vector3(0, 1, 0), 30, 90, true, function() calls = calls + 1 end)");
            // Thirty manual steps of 1/30 second advance the tween by one second in all before the
            // results are read.
            for (var frame = 0; frame < 30; frame++)
            {
                DOTween.ManualUpdate(1f / 30);
            }
            var r = Lua(@"return t.GetChildPosition('Leaf'), t.GetChildPosition('TweenLeaf'), t.GetChildEulerAngles('Leaf'),
                t.GetChildEulerAngles('TweenLeaf'), calls");
            // Both leaves end turned 60 degrees, 90 minus 30, around y from (1, 0, 0): (cos 60, 0,
            // -sin 60); the callback must have run.
            Near(0.5f, 0, -0.866f, r[0]);
            Near(0.5f, 0, -0.866f, r[1]);
            Near(0, 60, 0, r[2]);
            Near(0, 60, 0, r[3]);
            Assert.NotEqual(0L, r[4]);
        }

        [Fact]
        public void GetChildDirectionFollowsTheChildsAxes()
        {
            // The needle is turned 90 degrees about y, so codes 0 to 5 give its up, down, left,
            // right, forward and back, 6 gives zero, and an empty path uses the unturned root,
            // whose forward is +z.
            var r = Lua(@"local a, go = Entity('Compass')
                local needle = GameObject('Needle') needle.transform.parent = go.transform
                a.Transform.SetChildEulerAngles('Needle', Vector3(0, 90, 0))
                local d = function(dir) return a.Transform.GetChildDirection('Needle', dir) end
                return d(0), d(1), d(2), d(3), d(4), d(5), d(6), a.Transform.GetChildDirection('', 4)");
            Near(0, 1, 0, r[0]);
            Near(0, -1, 0, r[1]);
            Near(0, 0, 1, r[2]);
            Near(0, 0, -1, r[3]);
            Near(1, 0, 0, r[4]);
            Near(-1, 0, 0, r[5]);
            Near(0, 0, 0, r[6]);
            Near(0, 0, 1, r[7]);
        }

        [Fact]
        public void TransformsPointsThroughAChildOrElseTheRoot()
        {
            // Joint sits at world (1, 2, 0) with scale 2, so its local (1, 0, 0) is world (3, 2,
            // 0) and back; an unknown or empty child path falls back to the root at (1, 0, 0).
            var r = Lua(@"local a, go = Entity('Frame')
                go.transform.position = Vector3(1, 0, 0)
                local joint = GameObject('Joint') joint.transform.parent = go.transform
                joint.transform.localPosition = Vector3(0, 2, 0) joint.transform.localScale = Vector3(2, 2, 2)
                local t = a.Transform
                return t.TransformPoint('Joint', 1, 0, 0), t.InverseTransformPoint('Joint', 3, 2, 0),
                    t.TransformPoint('Missing', 1, 0, 0), t.InverseTransformPoint('', 2, 0, 0)");
            Near(3, 2, 0, r[0]);
            Near(1, 0, 0, r[1]);
            Near(2, 0, 0, r[2]);
            Near(1, 0, 0, r[3]);
        }
    }
}
