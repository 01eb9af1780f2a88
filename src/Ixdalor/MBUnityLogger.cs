/*
 * Interop helpers for a native plugin. Two classes have static constructors that make sure the
 * plugin is instantiated, a logger prefixes messages and can be switched off, and four structs
 * mirror native array headers and copy their elements into managed Lists. Each array struct is
 * read from a native pointer with Marshal.PtrToStructure. toList then walks the element buffer at
 * a fixed stride and converts each value through the Convert helpers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using UnityEngine;
using Ixdalor.Gree;


namespace Ixdalor
{
    public class Textdata
    {
        public Textdata () {
    }
    /// <summary>
    /// A static constructor runs once, before the type is first used, so any use of Textdata sets
    /// up the plugin first.
    /// </summary>
    static Textdata () {
      Ixdalor.NDKPlugin.EnsureInstantiated();
    }
    }
    public class TextdataEntry
    {
        public TextdataEntry () {
    }
    static TextdataEntry () {
      Ixdalor.NDKPlugin.EnsureInstantiated();
    }
    }
    /// <summary>
    /// Attribute that records a Type passed to it.
    /// </summary>
    public class MonoPInvokeCallbackAttribute : System.Attribute
    {
        private Type type;
        public MonoPInvokeCallbackAttribute(Type t) { type = t; }
    }
    public class IxdalorLogger : MonoBehaviour
    {


        /// <summary>
        /// Shared static switch: when it is false, both methods return without printing.
        /// </summary>
        public static bool LoggingEnabled = true;

        public static void exceptionLog(System.Object obj)
        {
            if (!LoggingEnabled)
            {
                return;
            }
            // print is MonoBehaviour's static wrapper around Debug.Log, and the prefix tells
            // exceptions apart from plain logs.
            print("MBUnityLogger[GameException]: " + obj);
        }
        public static void log(System.Object obj)
        {
            if (!LoggingEnabled)
            {
                return;
            }
            print("MBUnityLogger[Log]: " + obj);
        }
    }

    public struct String_Array
    {
        /// <summary>
        /// These two leading fields keep the struct layout in step with the native header, so
        /// length and elements are read at the right offsets. The field order must not change.
        /// </summary>
        private uint   __CAPI_REFCOUNT;
        private IntPtr __CAPI_NATIVEREF;

        public int length;
        public IntPtr elements;

        public static List<String> Factory(IntPtr cobj)
        {
            // PtrToStructure copies only the header into a managed struct. The element buffer
            // stays native and is read later in toList.
            return ((String_Array)Marshal.PtrToStructure(cobj,
                                                         typeof(String_Array))).toList();
        }

        public static String StringFactory(IntPtr cobj)
        {
            var wrapper = (CString)Marshal.PtrToStructure(cobj, typeof(CString));
            // The native pointer is stored on the wrapper before the string is converted.
            wrapper.thisObj = cobj;
            return StringFactory(wrapper);
        }
        private static String StringFactory(CString cobj)
        {
            return Convert.toCS_String(cobj.c_str);
        }

        List<String> toList()
        {
            // A non-positive length or a null buffer yields an empty list, and no memory is read.
            if (length <= 0 || elements == IntPtr.Zero) return new List<String>();
            List<String> listobj = new List<String>(length);
            // Each entry is a native pointer, IntPtr.Size bytes wide: on a 64-bit platform entry 3
            // is at offset 24.
            var elementSize = (uint)IntPtr.Size;
            for (int i=0; i<length; i++)
            {
                var index = i * elementSize;
                var obj = Marshal.ReadIntPtr(elements, (int)index);
                var str = StringFactory(obj);
                // Null strings are skipped, so the list can be shorter than length.
                if (str != null) listobj.Add(str);
            }
            return listobj;
        }
    }
    public struct Integer_Array
    {
        private uint   __CAPI_REFCOUNT;
        private IntPtr __CAPI_NATIVEREF;

        public int length;
        public IntPtr elements;
        public static List<System.Int32> Factory(IntPtr cobj)
        {
            return ((Integer_Array)Marshal.PtrToStructure(cobj,
                                                          typeof(Integer_Array))).toList();
        }

        List<System.Int32> toList()
        {
            if (length <= 0 || elements==IntPtr.Zero) return new List<System.Int32>();
            List<System.Int32> listobj = new List<System.Int32>(length);
            // Elements are 4-byte ints, so entry 2 is at offset 8.
            var elementSize = (uint)sizeof(int); 
            for (int i=0; i<length; i++)
            {
                var index = i * elementSize;
                var obj = BitConverter.ToInt32(BitConverter.GetBytes(Marshal.ReadInt32(elements, (int)index)), 0);
                listobj.Add(Convert.toCS_Integer(obj));
            }
            return listobj;
        }
    }

    public struct Double_Array
    {
        private uint   __CAPI_REFCOUNT;
        private IntPtr __CAPI_NATIVEREF;

        public int length;
        public IntPtr elements;

        public static List<System.Double> Factory(IntPtr cobj)
        {
            return ((Double_Array)Marshal.PtrToStructure(cobj,
                                                         typeof(Double_Array))).toList();
        }

        List<System.Double> toList()
        {
            if (length <= 0 || elements == IntPtr.Zero) return new List<System.Double>();
            List<System.Double> listobj = new List<System.Double>(length);
            var elementSize = (uint)sizeof(double);
            for (int i=0; i<length; i++)
            {
                var index = i * elementSize;
                // The 8 bytes are read as an Int64 and reinterpreted bit for bit as a double, not
                // converted numerically. Entry 3 is at offset 24.
                var obj = BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(elements, (int)index)), 0);
                listobj.Add(Convert.toCS_Double(obj));
            }
            return listobj;
        }
    }
    public struct Bool_Array
    {
        private uint   __CAPI_REFCOUNT;
        private IntPtr __CAPI_NATIVEREF;

        public int length;
        public IntPtr elements;

        public static List<System.Boolean> Factory(IntPtr cobj)
        {
            return ((Bool_Array)Marshal.PtrToStructure(cobj,
                                                       typeof(Bool_Array))).toList();
        }

        List<System.Boolean> toList()
        {
            if (length <= 0 || elements == IntPtr.Zero) return new List<System.Boolean>();
            List<System.Boolean> listobj = new List<System.Boolean>(length);
            // One byte per element, so entry i is at offset i.
            var elementSize = (uint)sizeof(byte); 
            for (int i=0; i<length; i++)
            {
                var index = i * elementSize;
                // The byte is widened to two bytes and ToBoolean tests the first. On little-endian
                // hardware that first byte is the original one, so 0 gives false and any other
                // value gives true.
                var obj = BitConverter.ToBoolean(BitConverter.GetBytes((short)Marshal.ReadByte(elements, (int)index)), 0);
                listobj.Add(Convert.toCS_Bool(obj));
            }
            return listobj;
        }
    }
}
