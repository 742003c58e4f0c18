/*
 * Drives an agent's Creator, EntityLink and Util from Lua and checks both the returned values and
 * the scene or physics state left behind. Each test gets a fresh system, so the first CreateAgent
 * has id 1, which GetAgentById(1) relies on; Lua integers arrive as long, hence 0L.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CreatorTests : LuaTest
    {
        [Fact]
        public void ModelFromResourceBindsTheAgentToItsClone()
        {
            // The callback binds the agent to its own id, so called shows the clone already exists
            // when the callback runs; the effect call names a prefab with no placeholder file and
            // expects id 0.
            var r = Lua(@"local called, a = false, CreateAgent()
                local id = a.Creator.CreateModelByResID('Box', function() called = a.Transform.Bind(a.id) end)
                return id == a.id, called, a.Transform.Bind(id), CreateAgent().Creator.CreateEffectByResID('NoSuchPrefab', nil)");
            Assert.Equal(new object[] { true, true, true, 0L }, r);
            Assert.Same(GameObject.Find("Box(Clone)"), system.manager.GetAgentById(1).agentObj);
        }

        [Fact]
        public void TakesOverObjectsByGuidOnceAndByNameWhenActive()
        {
            var crate = new GameObject("Crate");
            system.manager.AddUnbindGameObject("guid-1", crate);
            // Agent 1 takes the crate by guid-1 and agent 2 then gets 0 for it, but 2 for the
            // active Shelf; the inactive Hidden and the missing Nowhere both give 0.
            var r = Lua(@"GameObject('Shelf') GameObject('Hidden'):SetActive(false)
                local a, b = CreateAgent(), CreateAgent()
                return a.Creator.CreateEntityByGuid('guid-1'), b.Creator.CreateEntityByGuid('guid-1'),
                    b.Creator.CreateEntityByGameObjectName('Shelf'),
                    CreateAgent().Creator.CreateEntityByGameObjectName('Hidden'),
                    CreateAgent().Creator.CreateEntityByGameObjectName('Nowhere')");
            Assert.Equal(new object[] { 1L, 0L, 2L, 0L, 0L }, r);
            Assert.Same(crate, system.manager.GetAgentById(1).agentObj);
        }

        [Fact]
        public void DestroyEntityRemovesTheAgentAndItsObject()
        {
            var r = Lua("local a = Entity('Barrel') return a.Creator.DestroyEntity(a.id), a.Transform.Bind(a.id)");
            Assert.Equal(new object[] { true, false }, r);
            Assert.Null(system.manager.GetAgentById(1));
            Assert.Null(GameObject.Find("Barrel"));
        }
    }

    public class EntityLinkTests : LuaTest
    {
        [Fact]
        public void LinksTwoEntitiesInEitherOrderOnce()
        {
            // Reversed ids count as the same link: the second add fails, the reversed remove
            // succeeds, and id 99 belongs to no agent.
            var r = Lua(@"local a, b = Entity('Rope'), Entity('Hook')
                local link = a.EntityLink
                return link.AddEntityLink(a.id, b.id), link.AddEntityLink(b.id, a.id), link.RemoveEntityLink(b.id, a.id),
                    link.RemoveEntityLink(a.id, b.id), link.AddEntityLink(a.id, 99)");
            Assert.Equal(new object[] { true, false, true, false, false }, r);
        }
    }

    public class UtilTests : LuaTest
    {
        [Fact]
        public void RecoverLayerStateRestoresEachPairToItsFirstState()
        {
            // The second change to 3-4 must not replace its recorded first state, or
            // RecoverLayerState would put it back to ignored; reading (4, 3) shows the matrix is
            // symmetric.
            var r = Lua(@"local util = CreateAgent().Util
                util.SetIgnoreLayerCollision(3, 4, true)
                util.SetIgnoreLayerCollision(5, 6, true)
                local ignored = Physics.GetIgnoreLayerCollision(4, 3)
                util.SetIgnoreLayerCollision(3, 4, false)
                util.RecoverLayerState()
                return ignored, Physics.GetIgnoreLayerCollision(3, 4), Physics.GetIgnoreLayerCollision(5, 6)");
            Assert.Equal(new object[] { true, false, false }, r);
        }

        [Fact]
        public void ToColorReadsThreeAndSixDigitsFromZeroToOne()
        {
            // Three digits double each one, so f80 reads ff, 88, 00; five digits give the all-zero
            // default Color.
            var r = Lua("local util = CreateAgent().Util return util.ToColor('#f80'), util.ToColor('0080ff'), util.ToColor('#12345')");
            Assert.Equal(new Color(1, 136 / 255f, 0), r[0]);
            Assert.Equal(new Color(0, 128 / 255f, 1), r[1]);
            Assert.Equal(new Color(), r[2]);
        }
    }
}
