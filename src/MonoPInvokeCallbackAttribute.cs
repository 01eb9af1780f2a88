/*
 * Global-namespace attribute that records a Type, separate from the Ixdalor one.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class MonoPInvokeCallbackAttribute : System.Attribute
{
    private Type type;
    public MonoPInvokeCallbackAttribute(Type t) { type = t; }
}
