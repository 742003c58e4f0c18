/*
 * Exposes an entity's transform to Lua: binding to an entity ID, world and local position,
 * rotation, Euler angles and scale, showing and hiding the object or child paths, rotating about
 * points, and converting points for child nodes. Each method forwards its arguments to an
 * ITransformAction fetched with GetAction on first use and cached in _action, so every call after
 * the first goes to the same action object. Several setters take separate floats instead of
 * Vector3 or Quaternion values. The child methods take a path string, and some also take an
 * isLocal flag that defaults to true.
 */
using ASE3DFramework;
using ASE3dFramework;
using ASETool;
using AgentAttributeInCSharp;
using AgentSystem;
using Autofac;
using UnityEngine;

namespace AgentSystemExtension
{
    public class AgentComponent_Transform : AgentComponentBase
    {
        /// <summary>
        /// Null until the action getter first runs; after that it holds the action every method
        /// uses.
        /// </summary>
        [AgentAttriInProperty(isreplicate = true)]
        ITransformAction _action;

        [AgentAttriInProperty(isreplicate = true)]
        ITransformAction action
        {
            // GetAction runs only while the cache is null; a null result leaves it empty and the
            // lookup repeats on the next call.
            get
            {
                if (_action == null)
                {
                    _action = this.GetAction<ITransformAction>();
                }

                return _action;
            }
        }

        /// <summary>
        /// Forwards the entity ID and returns the action's bool unchanged; this wrapper imposes no
        /// order between Bind and the other calls.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public bool Bind(ulong entityID)
        {
            return action.Bind(entityID);
        }

        /// <summary>
        /// Vector3 is a struct, so the caller gets its own copy of the position the action reports.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetPosition()
        {
            return action.GetPosition();
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetLocalPosition()
        {
            return action.GetLocalPosition();
        }

        /// <summary>
        /// The three floats go through unchanged; no Vector3 is built here.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetLocalPosition(float x, float y, float z)
        {
            action.SetLocalPosition(x, y, z);
        }


        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetPosition(float x, float y, float z)
        {
            action.SetPosition(x, y, z);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Quaternion GetRotation()
        {
            return action.GetRotation();
        }

        /// <summary>
        /// Takes the four quaternion components as plain numbers and forwards them without
        /// normalizing, so x, y, z and w must already form the intended rotation.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetRotation(float x, float y, float z, float w)
        {
            action.SetRotation(x, y, z, w);
        }

        /// <summary>
        /// The angles are passed through as x, y, z; no conversion to a Quaternion happens in this
        /// wrapper.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetEulerAngles(float x, float y, float z)
        {
            action.SetEulerAngles(x, y, z);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetEulerAngles()
        {
            return action.GetEulerAngles();
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetScale()
        {
            return action.GetScale();
        }
        
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetScale(float x, float y, float z)
        {
            action.SetScale(x, y, z);
        }

        /// <summary>
        /// time defaults to 0 and is forwarded with the target point; this method does nothing else
        /// with it.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void LookAt(Vector3 pos, float time = 0f)
        {
            action.LookAt(pos, time);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void ChangeScale(Vector3 scale)
        {
            action.ChangeScale(scale);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void Show()
        {
            action.Show();
        }

        /// <summary>
        /// path names a child node and is forwarded without any check in this method; the same
        /// holds for every child method below.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void ShowChild(string path)
        {
            action.ShowChild(path);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void Hide()
        {
            action.Hide();
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void HideChild(string path)
        {
            action.HideChild(path);
        }

        /// <summary>
        /// The bool is forwarded as is; this wrapper keeps no enabled state of its own.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void Enable(bool bl)
        {
            action.Enable(bl);
        }

        /// <summary>
        /// isLocal defaults to true here and in the other child getters and setters that take it.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetChildEulerAngles(string path, bool isLocal = true)
        {
            return action.GetChildEulerAngles(path, isLocal);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetChildPosition(string path, bool isLocal = true)
        {
            return action.GetChildPosition(path, isLocal);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetChildEulerAngles(string path, Vector3 angles, bool isLocal = true)
        {
            action.SetChildEulerAngles(path, angles, isLocal);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetChildPosition(string path, Vector3 pos, bool isLocal = true)
        {
            action.SetChildPosition(path, pos, isLocal);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            action.RotateAround(point, axis, angle);
        }

        /// <summary>
        /// The Lua callback is wrapped in a C# closure, so the action always receives a non-null
        /// delegate. The closure checks luaCB only when it runs and does nothing if no callback was
        /// passed.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void RotateChildAround(string path, Vector3 point, Vector3 axis, float lastAngle, float angle,
            bool tween, NLua.LuaFunction luaCB = null)
        {
            // lastAngle, angle and tween are forwarded unchanged; how the rotation plays out over
            // time is decided by the action.
            action.RotateChildAround(path, point, axis, lastAngle, angle, tween,
                () =>
                {
                    if (luaCB == null)
                    {
                        return;
                    }

                    luaCB.Call();
                });
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetChildLookAt(string path, Vector3 point)
        {
            action.SetChildLookAt(path, point);
        }

        /// <summary>
        /// dir is forwarded as a raw int; this method gives no meaning to its values and checks no
        /// range.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetChildDirection(string path, int dir)
        {
            return action.GetChildDirection(path, dir);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 GetUp()
        {
            return action.GetUp();
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetChildScale(string path, Vector3 scale)
        {
            action.SetChildScale(path, scale);
        }

        /// <summary>
        /// Packs the three floats into a Vector3, for example (0, 1, 0), before handing the
        /// direction to the action; the double result comes back unchanged.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public double  GetEngularWithWorldY(float x, float y, float z)
        {
            var dir = new Vector3(x,y,z);
            return action.GetEngularWithWorldY(dir);
        }
        
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public  double  GetEngularWithHorizontalPanel()
        {
            return action.GetEngularWithHorizontalPanel();
        }

        /// <summary>
        /// The quaternion is forwarded as four floats together with the child path and isLocal.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetChildRotation(string path, float x, float y, float z,float w, bool isLocal = true)
        {
            action.SetChildRotation(path,x,y,z,w,isLocal);
        }
        
        /// <summary>
        /// 指定子节点的局部空间点坐标转换到世界空间
        /// </summary>
        /// <param name="childPath">子节点路径</param>
        /// <returns>世界空间坐标</returns>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 TransformPoint(string childPath, float x,float y, float z)
        {
            return action.TransformPoint(childPath, x,y,z);
        }
        
        /// <summary>
        /// 指定子节点的世界空间点坐标转换到局部空间
        /// </summary>
        /// <param name="childPath">子节点路径</param>
        /// <returns>局部空间坐标</returns>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Vector3 InverseTransformPoint(string childPath, float x, float y, float z)
        {
            return action.InverseTransformPoint(childPath, x,y,z);
        }

    }
}
