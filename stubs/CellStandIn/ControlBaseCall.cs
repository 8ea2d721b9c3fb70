// Mono only. Stands in for the CELL50 ActiveX control's hosting: Mono's AxHost overrides some Control members with
// bodies that throw (CreateHandle, SetVisibleCore, OnHandleCreated, OnLostFocus, IsInputChar, ProcessMnemonic,
// PreProcessMessage, the Site setter) or pass every message to DefWndProc (WndProc, so a created control never takes
// its new bounds). An AxHost subclass hosting the managed stand-in calls Control's own code instead; C# base calls
// only reach AxHost, so this emits a non-virtual call to the Control member.
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace CellStandIn
{
    public delegate bool ControlMessageFunc(Control control, ref Message msg);

    public delegate void ControlMessageAction(Control control, ref Message msg);

    public static class ControlBaseCall
    {
        /// <summary>
        /// Binds Control's (or the nearest base's) member `name` taking `args`, as a delegate whose first parameter is
        /// the control: `call` rather than `callvirt`, so overrides below Control are skipped.
        /// </summary>
        public static T Bind<T>(string name, params Type[] args) where T : Delegate
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo target = typeof(Control).GetMethod(name, flags, null, args, null)
                ?? throw new MissingMethodException(typeof(Control).FullName, name);
            Type[] parameters = new Type[args.Length + 1];
            parameters[0] = typeof(Control);
            args.CopyTo(parameters, 1);
            DynamicMethod method = new DynamicMethod("Control_" + name, target.ReturnType, parameters, typeof(Control), true);
            ILGenerator il = method.GetILGenerator();
            for (short i = 0; i < parameters.Length; i++)
            {
                il.Emit(OpCodes.Ldarg, i);
            }
            il.Emit(OpCodes.Call, target);
            il.Emit(OpCodes.Ret);
            return (T)method.CreateDelegate(typeof(T));
        }
    }
}
