// Stand-in of the handheld's Java VM; not real code from Xamarin or Java. It holds the Java objects by
// handle: a java.lang.String as its text, any other object as its class (JNI name) and its fields. A call
// by JNI name and signature reaches the object as a plain bean: setX(v) stores field x, getX()/isX()
// reads it back (Java's 0, false or null when never set). A constructor sets the fields its class names
// for that signature (the SDK's, in Com/Honeywell/Aidc/Scanner.cs); "()V" sets none.
using System.Collections.Concurrent;
using Android.Runtime;
using Com.Honeywell.Aidc.Handheld;

namespace Java.Interop;

public static class JavaVm
{
    sealed class Instance(string className)
    {
        public string ClassName { get; } = className;

        /// <summary>Field values: int, bool, or the handle (nint) of a Java object.</summary>
        public Dictionary<string, object> Fields { get; } = [];
    }

    static readonly ConcurrentDictionary<nint, object> objects = new();
    static long last;

    /// <summary>A new Java object of the class, with the given field values; gives its handle.</summary>
    public static nint New(string className, params (string Field, object Value)[] fields)
    {
        Instance instance = new(className);
        foreach ((string field, object value) in fields)
            instance.Fields[field] = value;
        return Add(instance);
    }

    internal static nint Add(object javaObject)
    {
        nint handle = (nint)Interlocked.Increment(ref last);
        objects[handle] = javaObject;
        return handle;
    }

    internal static object Get(nint handle)
        => objects.TryGetValue(handle, out object? javaObject) ? javaObject : throw new ArgumentException($"no Java object has the handle {handle}");

    internal static string ClassOf(nint handle) => Get(handle) is Instance instance ? instance.ClassName : "java/lang/String";

    internal static unsafe void Construct(nint self, string signature, JniArgumentValue* args)
    {
        Instance instance = (Instance)Get(self);
        List<char> types = Parameters(signature);
        string[] fields = Scanner.Constructors.GetValueOrDefault(instance.ClassName + signature, []);
        if (fields.Length != types.Count)
            throw new NotSupportedException($"{instance.ClassName} has no constructor {signature} in this stand-in");
        for (int i = 0; i < types.Count; i++)
            instance.Fields[fields[i]] = args[i].As(types[i]);
    }

    /// <summary>An instance call by "name.(signature)": a setter stores its argument (null back), a getter gives the field.</summary>
    internal static unsafe object? Call(nint self, string encodedMember, JniArgumentValue* args)
    {
        Instance instance = (Instance)Get(self);
        string name = encodedMember[..encodedMember.IndexOf('.')];
        List<char> types = Parameters(encodedMember[(name.Length + 1)..]);
        if (name.StartsWith("set") && types.Count == 1)
        {
            instance.Fields[Field(name[3..])] = args[0].As(types[0]);
            return null;
        }
        string? property = name.StartsWith("get") ? name[3..] : name.StartsWith("is") ? name[2..] : null;
        if (property is null || types.Count != 0)
            throw new NotSupportedException($"{instance.ClassName} has no method {encodedMember} in this stand-in");
        return instance.Fields.GetValueOrDefault(Field(property));
    }

    /// <summary>Java throws: the caller gets the Java exception wrapped as the managed type registered for its class.</summary>
    internal static void Throw(nint throwable)
        => throw Java.Lang.Object.GetObject<Java.Lang.Throwable>(throwable, JniHandleOwnership.TransferLocalRef)!;

    static string Field(string property) => char.ToLowerInvariant(property[0]) + property[1..];

    /// <summary>The parameter types of a JNI signature, one letter each ("L" for any object).</summary>
    static List<char> Parameters(string signature)
    {
        List<char> types = [];
        for (int i = 1; signature[i] != ')'; i++)
        {
            types.Add(signature[i]);
            if (signature[i] == 'L')
                i = signature.IndexOf(';', i);
        }
        return types;
    }
}
