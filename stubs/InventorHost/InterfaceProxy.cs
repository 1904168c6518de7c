// Part of the Inventor stand-in. src/ declares some of Inventor's interfaces as embedded interop types
// ([TypeIdentifier]), which the compiler lets no other assembly implement or call. The stand-in's objects
// reach the add-in as those interfaces through this proxy: each call goes to the object's member of the
// same name and signature, and its result is handed on as the type the interface declares.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace InventorHost
{
    public class InterfaceProxy : RealProxy
    {
        private readonly object mTarget;

        private InterfaceProxy(Type type, object target) : base(type)
        {
            mTarget = target;
        }

        public static object For(Type type, object target)
        {
            return target == null || type.IsInstanceOfType(target) ? target : new InterfaceProxy(type, target).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            MethodInfo method = (MethodInfo)call.MethodBase;
            object[] arguments = call.Args;
            object result = mTarget.GetType()
                .GetMethod(method.Name, method.GetParameters().Select(parameter => parameter.ParameterType).ToArray())
                .Invoke(mTarget, arguments);
            result = result is string && method.ReturnType.IsEnum ? Enum.Parse(method.ReturnType, (string)result)
                : method.ReturnType.IsInterface ? For(method.ReturnType, result) : result;
            return new ReturnMessage(result, arguments, arguments.Length, call.LogicalCallContext, call);
        }
    }
}
