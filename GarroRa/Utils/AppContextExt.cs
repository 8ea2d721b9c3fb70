/*
 * Keeps a debug flag in the shared AppContext.Items dictionary under one fixed key. SetDebug adds
 * the entry or overwrites it, and IsDebug reads it back, giving false until SetDebug has run.
 */
using SyroRex;
using System;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Utils
{
    public class AppContextExt
    {
        #region 系统标志相关
        //是否为Debug状态
        const string DebugKey = "nyccpapp_debug";

        public static bool IsDebug()
        {
            if (AppContext.Items.ContainsKey(DebugKey))
            {
                return (bool)AppContext.Items[DebugKey];
            }
            return false;
        }

        public static void SetDebug(bool state)
        {
            if (!AppContext.Items.ContainsKey(DebugKey))
            {
                AppContext.Items.Add(DebugKey, state);
            }
            else
            {
                AppContext.Items[DebugKey] = state;
            }
        }
        #endregion

    }
}
