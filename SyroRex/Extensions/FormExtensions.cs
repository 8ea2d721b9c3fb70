/*
 * Runs the XAction and XFunc delegates through Control.Invoke, casting each to Delegate to pick
 * that overload and casting the XFunc result back to T.
 */
using System;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Utils;

namespace SyroRex.Extensions
{
    public static class FormExtensions
    {
       
        public static void Invoke(this Control source, XAction action)
        {
            source.Invoke((Delegate) action);
        }
       
        public static T Invoke<T>(this Control source,XFunc<T> func)
        {
            return (T) source.Invoke((Delegate) func);
        }
        

    }
}
