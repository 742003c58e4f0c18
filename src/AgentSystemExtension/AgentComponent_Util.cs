/*
 * Gives Lua two layer-collision calls, which are forwarded to an IUtilAction resolved from the
 * dependency container on first use. It also provides ToColor, which parses hex color strings
 * itself without using the action.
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
    public class AgentComponent_Util : AgentComponentBase
    {
        private IUtilAction _action;

        private IUtilAction action
        {
            get
            {
                if (_action == null)
                {
                    _action = Autofac.DependencyInjection.Container.Resolve<IUtilAction>();
                }

                return _action;
            }
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void SetIgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            action.SetIgnoreLayerCollision(layer1,layer2,ignore);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void RecoverLayerState()
        {
            action.RecoverLayerState();
        }

        /// <summary>
        /// Strips leading '#' characters, lowercases the string, deletes the letters g–z, then
        /// reads 3 or 6 hex digits. For example, '#F80' becomes 'f80' and each digit is doubled to
        /// ff, 88 and 00, giving r = 1, g = 136/255 ≈ 0.53 and b = 0 with alpha 1. Any other length
        /// after cleaning returns new Color() with every channel 0; 'hello', for instance, is
        /// reduced to 'e'. Kept characters that are not hex digits, such as spaces, make
        /// Convert.ToInt32 throw.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public Color ToColor(string color)
        {
            float r, g, b;
            color = color.TrimStart('#');
            color = System.Text.RegularExpressions.Regex.Replace(color.ToLower(), "[g-zG-Z]", "");
            switch (color.Length)
            {
                case 3:
                    var charArray = color.ToCharArray();
                    r = System.Convert.ToInt32(charArray[0] + "" + charArray[0], 16) / 255f;
                    g = System.Convert.ToInt32(charArray[1] + "" + charArray[1], 16) / 255f;
                    b = System.Convert.ToInt32(charArray[2] + "" + charArray[2], 16) / 255f;
                    return new Color(r, g, b);
                case 6:
                    var charArray1 = color.ToCharArray();
                    r = System.Convert.ToInt32(charArray1[0] + "" + charArray1[1], 16) / 255f;
                    g = System.Convert.ToInt32(charArray1[2] + "" + charArray1[3], 16) / 255f;
                    b = System.Convert.ToInt32(charArray1[4] + "" + charArray1[5], 16) / 255f;
                    return new Color(r, g, b);
                default:
                    break;
            }

            return new Color();
        }
    }
}
