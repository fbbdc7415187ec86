/*
 * Wraps a COM component located by ProgID and drives it through late-bound reflection calls to its
 * yh_CHS_init, yh_CHS_call, yh_CHS_print and yh_CHS_destroy methods. Init must run first, because
 * it resolves the type and creates the instance that the other methods share; without it they
 * return the text "COM加载失败！". Results come back through by-ref arguments, which InvokeMember
 * writes back into the argument arrays, so outputs are read from those arrays after each call.
 */
using MedicalInsurance.Common;
using System;
using System.Reflection;

namespace SolbeRix
{
   internal class WelriRenCom
    {
        private string progID = "WelriRen.CHS.InterfaceSCS";
        private Type WelriRenComType;
        private object WelriRenComInstance;
        public   int Init()
        {
            // If GetTypeFromProgID throws NotImplementedException, the type is taken from an
            // object created through the Visual Basic CreateObject helper instead. A ProgID that
            // is not registered yields null, and the else branch returns 1.
            try { WelriRenComType = Type.GetTypeFromProgID(progID); }
            catch (NotImplementedException) { WelriRenComType = Microsoft.VisualBasic.Interaction.CreateObject(progID).GetType(); }
            // 判断 com 组件是否已经加载成功
            if (WelriRenComType!=null)
            {
                //创建国家医保服务设施编码实例
                GlobalVariables.writeLog("开始COM组件Init");
                WelriRenComInstance = Activator.CreateInstance(WelriRenComType);
                //如创建实例成功
                if (WelriRenComInstance!=null)
                {
                    GlobalVariables.writeLog("Init实例创建成功");
                }
                // Both arguments are marked by-ref so the component can fill them: slot 0 becomes
                // the integer status that Init returns, and slot 1 a message that is only logged.
                Object[] args_yh_CHS_init = new Object[] { 0, "" }; //开设初始化接口设施参数
                ParameterModifier p_yh_CHS_init = new ParameterModifier(2);
                p_yh_CHS_init[0] = true;
                p_yh_CHS_init[1] = true;
                ParameterModifier[] Mod_yh_CHS_init = { p_yh_CHS_init };
                WelriRenComType.InvokeMember("yh_CHS_init", BindingFlags.InvokeMethod,
                    null, WelriRenComInstance, args_yh_CHS_init, Mod_yh_CHS_init, null, null);
                string message = "加载成功：" + args_yh_CHS_init[1].ToString();
                GlobalVariables.writeLog(message + "___" + args_yh_CHS_init[0].ToString());
                // The cast requires the component to leave an int in slot 0; any other boxed type
                // throws InvalidCastException here, which Init does not catch.
                return (int)args_yh_CHS_init[0];
            }
            else
            {
                string message = "WelriRenComType加载失败！";
                GlobalVariables.writeLog(message);
                return 1;
            }
            
        }
        /// <summary>
        /// Sends infno and input to the component and puts its reply into output. Failures,
        /// including exceptions thrown by the COM call, are reported as text in output rather than
        /// thrown.
        /// </summary>
        public void Call(string infno,string input,out string output)
        {
            try
            {
                if (WelriRenComType != null)
                {
                    if (WelriRenComInstance != null)
                    {
                        GlobalVariables.writeLog("实例创建成功,准备调用Call服务");
                    }
                    else
                    {
                        output = "实例不存在！";
                        GlobalVariables.writeLog("实例不存在");
                        return;
                    }
                    Object[] args_yh_CHS_call = new Object[] { infno, input, "" };
                    ParameterModifier p_yh_CHS_call = new ParameterModifier(3);
                    // Only the third argument is by-ref, so the reply text is read back from slot
                    // 2 after the call.
                    p_yh_CHS_call[2] = true;
                    ParameterModifier[] Mod_yh_CHS_call = { p_yh_CHS_call };
                    WelriRenComType.InvokeMember("yh_CHS_call", BindingFlags.InvokeMethod,
                        null, WelriRenComInstance, args_yh_CHS_call, Mod_yh_CHS_call, null, null);
                    output = args_yh_CHS_call[2].ToString();
                    GlobalVariables.writeLog("Com输出："+ output);


                }
                else
                {
                    output = "COM加载失败！";
                    GlobalVariables.writeLog("COM加载失败！");
                }
            }
            catch (Exception ex)
            {
                output = ex.Message;
                GlobalVariables.writeLog("COM加载失败！" + output);

            }
           
        }
        /// <summary>
        /// Follows the same pattern as Call, with one input and a by-ref result in slot 1, but has
        /// no try/catch, so exceptions from the component reach the caller.
        /// </summary>
        public void Print(string input, out string output)
        {
            if (WelriRenComType != null)
            {
                if (WelriRenComInstance != null)
                {
                    GlobalVariables.writeLog("实例创建成功,准备调用Call服务");
                }
                else
                {
                    output = "实例不存在！";
                    GlobalVariables.writeLog("实例不存在");
                    return;
                }
                Object[] args_yh_CHS_print = new Object[] { input, "" };
                ParameterModifier p_yh_CHS_print = new ParameterModifier(2);
                p_yh_CHS_print[1] = true;
                ParameterModifier[] Mod_yh_CHS_print = { p_yh_CHS_print };
                WelriRenComType.InvokeMember("yh_CHS_print", BindingFlags.InvokeMethod,
                    null, WelriRenComInstance, args_yh_CHS_print, Mod_yh_CHS_print, null, null);
                output = args_yh_CHS_print[1].ToString();

            }
            else
            {
                output = "COM加载失败！";
                GlobalVariables.writeLog("COM加载失败！");
            }
        }
        public void Destroy(out string output)
        {
            if (WelriRenComType != null)
            {
                // Unlike Call and Print, a missing instance is created here, so yh_CHS_destroy can
                // still be invoked once the type is known. It takes no arguments, and output gets
                // the success text whatever the component does.
                if (WelriRenComInstance == null) WelriRenComInstance = Activator.CreateInstance(WelriRenComType);
                if (WelriRenComInstance != null)
                {
                    GlobalVariables.writeLog("实例创建成功,准备调用Call服务");
                }
                else
                {
                    output = "实例不存在！";
                    GlobalVariables.writeLog("实例不存在");
                    return;
                }
                Object[] args_yh_CHS_destroy = new Object[] { };
                WelriRenComType.InvokeMember("yh_CHS_destroy", BindingFlags.InvokeMethod,
                    null, WelriRenComInstance, args_yh_CHS_destroy, null, null, null);
                output = "destroy成功！";
            }
            else
            {
                output = "COM加载失败！";
                GlobalVariables.writeLog("COM加载失败！");
            }
        }

    }
}
