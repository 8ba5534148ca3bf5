/*
 * Property attribute holding a list of strings, given directly or returned by a method found by
 * name through reflection. An unknown method name is logged and leaves List null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


public class StringInList: PropertyAttribute
{
    public string[] List { get; private set; }

    public StringInList(params string[] list) => List = list;

    public StringInList(Type type, string methodName)
    {
        MethodInfo methodInfo = type.GetMethod(methodName);//使用反射获取方法
        if (methodInfo != null)
        {
            // The invoke has no target or arguments, so the method must be static and
            // parameterless; a result that is not string[] becomes null through as.
            List = methodInfo.Invoke(null, null) as string[];//调用方法
        }
        else
        {
            Debug.LogError("NO SUCH METHOD " + methodName + " FOR " + type);
        }
    }
    public delegate string[] GetStringList();

}
