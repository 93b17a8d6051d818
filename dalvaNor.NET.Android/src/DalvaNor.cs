/*
 * Wraps Java font, oval-colour and icon option objects as managed peers, so that each managed
 * instance is a proxy holding a JNI handle to a live Java object. Each class keeps a static
 * peer-members table keyed by its Java class name, and every constructor, getter, setter and
 * method resolves the matching Java member through that table by name and JNI signature.
 * Constructors follow one sequence: start creation of the Java object, bind the returned handle to
 * the managed peer, then finish construction. Values are never cached on the managed side, so each
 * property read crosses into Java and reflects the Java object's current state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Graphics;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace dalvaNor.NET.Android
{
    public sealed partial class DalvaNor : Java.Lang.Object
    {
        public sealed partial class Options : Java.Lang.Object
        {
            public abstract partial class Font : Java.Lang.Object
            {
                /// <summary>
                /// Binds the abstract Java Font class to this managed type; member lookups for Font
                /// resolve through it, and a wrong class name fails only at runtime when a member
                /// is first used.
                /// </summary>
                static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$Font", typeof(Font));

                /// <summary>
                /// Passes the marker through unchanged; a null marker becomes a Java null argument.
                /// </summary>
                [Register(".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
                public unsafe Font(DefaultConstructorMarker _constructor_marker) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    // A handle is already present when the managed peer is being attached to a
                    // Java object that exists already; returning here avoids creating a second
                    // Java instance.
                    if (Handle != IntPtr.Zero)
                        return;

                    // The same signature string must go to both the start and the finish call so
                    // that both resolve the same Java constructor; it must match the Java
                    // declaration exactly or lookup fails at runtime.
                    const string signature = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
                    try
                    {
                        // Stack storage is enough because the argument block is only read during
                        // the two synchronous JNI calls below.
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(_constructor_marker == null ? IntPtr.Zero : _constructor_marker.Handle);
                        // Creation is split into three steps: the Java object comes back as a
                        // local reference, then it is bound to this peer, and only then is
                        // construction finished. Binding before the finish step lets any call from
                        // the Java constructor back into managed code find this instance.
                        JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                        // TransferLocalRef hands the local reference to the peer, which replaces
                        // it with its own reference and releases the local one, so no separate
                        // delete is needed here.
                        SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                    }
                    finally
                    {
                        // Keeps the marker's managed wrapper reachable until the JNI calls return,
                        // so a collection in between cannot release the Java reference whose raw
                        // handle was copied into args.
                        GC.KeepAlive(_constructor_marker);
                    }
                }

                /// <summary>
                /// Font variant that carries a file path string; the Java class is not regenerated
                /// from this managed type, so the managed side can only wrap or create instances of
                /// the existing Java class.
                /// </summary>
                [Register("com/dalvanor/sdk/api/DalvaNor$Options$Font$PathFont", DoNotGenerateAcw = true)]
                public sealed class PathFont : Font
                {
                    /// <summary>
                    /// Hides Font's table with one keyed to the PathFont Java class, so the calls
                    /// below resolve against PathFont and not the abstract base.
                    /// </summary>
                    static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$Font$PathFont", typeof(PathFont));

                    /// <summary>
                    /// Raw JNI class handle for PathFont, for code that needs the Java class itself
                    /// rather than an instance.
                    /// </summary>
                    internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                    /// <summary>
                    /// Overridden so that base-class plumbing on Java.Lang.Object uses PathFont's
                    /// member table instead of the inherited one.
                    /// </summary>
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    public override JniPeerMembers JniPeerMembers => _members;

                    /// <summary>
                    /// Reports PathFont's Java class to the runtime's base-type handling; it must
                    /// agree with the Register attribute above.
                    /// </summary>
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                    /// <summary>
                    /// Managed counterpart of ThresholdClass, taken from the same member table so
                    /// that the two cannot disagree.
                    /// </summary>
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override Type ThresholdType => _members.ManagedPeerType;

                    /// <summary>
                    /// Used when an existing Java PathFont is wrapped, for example by Copy; the
                    /// transfer mode decides whether the peer takes over the given reference.
                    /// </summary>
                    internal PathFont(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                    {
                    }

                    /// <summary>
                    /// Creates a new Java PathFont from a managed string; the string is converted
                    /// to a Java string first because JNI arguments must be Java references.
                    /// </summary>
                    [Register(".ctor", "(Ljava/lang/String;)V", "")]
                    public unsafe PathFont(string path) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                    {
                        if (Handle != IntPtr.Zero)
                            return;

                        const string signature = "(Ljava/lang/String;)V";
                        // NewString yields a JNI local reference owned by this constructor; it is
                        // released in the finally block once the Java constructor has run.
                        IntPtr nativePath = JNIEnv.NewString(path);
                        try
                        {
                            JniArgumentValue* args = stackalloc JniArgumentValue[1];
                            args[0] = new JniArgumentValue(nativePath);
                            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                            _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                        }
                        finally
                        {
                            // Runs even when creation throws, so a failed constructor does not
                            // leave the local string reference behind.
                            JNIEnv.DeleteLocalRef(nativePath);
                        }
                    }

                    /// <summary>
                    /// Reads the path from the Java object on every access; the managed peer keeps
                    /// no copy.
                    /// </summary>
                    public unsafe string Path
                    {
                        [Register("getPath", "()Ljava/lang/String;", "")]
                        get
                        {
                            // Nonvirtual invocation calls PathFont's own getPath implementation
                            // directly, which fits because the class is sealed on the managed
                            // side.
                            JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getPath.()Ljava/lang/String;", this, null);
                            // Converts the returned Java string and frees its local reference in
                            // one step through TransferLocalRef.
                            return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                        }
                    }

                    /// <summary>
                    /// Kotlin data-class accessor for the first constructor property; it returns
                    /// the same value as Path but through a separate Java method.
                    /// </summary>
                    [Register("component1", "()Ljava/lang/String;", "")]
                    public unsafe string Component1()
                    {
                        JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("component1.()Ljava/lang/String;", this, null);
                        return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }

                    /// <summary>
                    /// Asks Java for a new PathFont built from the given path, leaving this
                    /// instance unchanged; the argument string follows the same create-then-delete
                    /// pattern as the constructor.
                    /// </summary>
                    [Register("copy", "(Ljava/lang/String;)Lcom/dalvanor/sdk/api/DalvaNor$Options$Font$PathFont;", "")]
                    public unsafe PathFont Copy(string path)
                    {
                        IntPtr nativePath = JNIEnv.NewString(path);
                        try
                        {
                            JniArgumentValue* args = stackalloc JniArgumentValue[1];
                            args[0] = new JniArgumentValue(nativePath);
                            JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(Ljava/lang/String;)Lcom/dalvanor/sdk/api/DalvaNor$Options$Font$PathFont;", this, args);
                            // Wraps the returned Java object as a PathFont peer and takes over its
                            // local reference.
                            return GetObject<PathFont>(result.Handle, JniHandleOwnership.TransferLocalRef);
                        }
                        finally
                        {
                            // Deleting the argument string here is safe because the returned
                            // object no longer depends on the local reference once the call has
                            // completed.
                            JNIEnv.DeleteLocalRef(nativePath);
                        }
                    }

                    /// <summary>
                    /// Equality is decided entirely by the Java equals method, so two managed peers
                    /// compare as the Java objects do; a null argument is sent as Java null.
                    /// </summary>
                    [Register("equals", "(Ljava/lang/Object;)Z", "")]
                    public sealed override unsafe bool Equals(Java.Lang.Object other)
                    {
                        try
                        {
                            JniArgumentValue* args = stackalloc JniArgumentValue[1];
                            args[0] = new JniArgumentValue(other == null ? IntPtr.Zero : other.Handle);
                            return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, args);
                        }
                        finally
                        {
                            // Holds the argument's wrapper alive until the Java equals call
                            // returns, because only its raw handle was placed in args.
                            GC.KeepAlive(other);
                        }
                    }

                    /// <summary>
                    /// Hash codes come from Java as well, keeping them consistent with the
                    /// Java-side Equals above.
                    /// </summary>
                    [Register("hashCode", "()I", "")]
                    public sealed override unsafe int GetHashCode()
                    {
                        return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
                    }

                    /// <summary>
                    /// Text comes from the Java toString and is converted with the local reference
                    /// released.
                    /// </summary>
                    [Register("toString", "()Ljava/lang/String;", "")]
                    public sealed override unsafe string ToString()
                    {
                        JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null);
                        return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Font variant identified by an integer resource id instead of a path string.
                /// </summary>
                [Register("com/dalvanor/sdk/api/DalvaNor$Options$Font$ResourceFont", DoNotGenerateAcw = true)]
                public sealed class ResourceFont : Font
                {
                    static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$Font$ResourceFont", typeof(ResourceFont));

                    internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    public override JniPeerMembers JniPeerMembers => _members;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override Type ThresholdType => _members.ManagedPeerType;

                    internal ResourceFont(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                    {
                    }

                    /// <summary>
                    /// An int argument is passed by value, so unlike PathFont there is no local
                    /// reference to free and no try/finally.
                    /// </summary>
                    [Register(".ctor", "(I)V", "")]
                    public unsafe ResourceFont(int pathID) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                    {
                        if (Handle != IntPtr.Zero)
                            return;

                        const string signature = "(I)V";
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(pathID);
                        JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                        SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                    }

                    /// <summary>
                    /// Fetched from Java on every read, like PathFont.Path.
                    /// </summary>
                    public unsafe int PathID
                    {
                        [Register("getPathID", "()I", "")]
                        get
                        {
                            return _members.InstanceMethods.InvokeNonvirtualInt32Method("getPathID.()I", this, null);
                        }
                    }

                    /// <summary>
                    /// Data-class accessor matching PathID through the Java component1 method.
                    /// </summary>
                    [Register("component1", "()I", "")]
                    public unsafe int Component1()
                    {
                        return _members.InstanceMethods.InvokeNonvirtualInt32Method("component1.()I", this, null);
                    }

                    /// <summary>
                    /// Returns a new Java ResourceFont with the given id; this instance is not
                    /// modified.
                    /// </summary>
                    [Register("copy", "(I)Lcom/dalvanor/sdk/api/DalvaNor$Options$Font$ResourceFont;", "")]
                    public unsafe ResourceFont Copy(int pathID)
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(pathID);
                        JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(I)Lcom/dalvanor/sdk/api/DalvaNor$Options$Font$ResourceFont;", this, args);
                        return GetObject<ResourceFont>(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }

                    /// <summary>
                    /// Same delegation as PathFont.Equals, resolved against ResourceFont's Java
                    /// equals.
                    /// </summary>
                    [Register("equals", "(Ljava/lang/Object;)Z", "")]
                    public sealed override unsafe bool Equals(Java.Lang.Object other)
                    {
                        try
                        {
                            JniArgumentValue* args = stackalloc JniArgumentValue[1];
                            args[0] = new JniArgumentValue(other == null ? IntPtr.Zero : other.Handle);
                            return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, args);
                        }
                        finally
                        {
                            GC.KeepAlive(other);
                        }
                    }

                    [Register("hashCode", "()I", "")]
                    public sealed override unsafe int GetHashCode()
                    {
                        return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
                    }

                    [Register("toString", "()Ljava/lang/String;", "")]
                    public sealed override unsafe string ToString()
                    {
                        JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null);
                        return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }
            }

            [Register("com/dalvanor/sdk/api/DalvaNor$Options$Font", DoNotGenerateAcw = true)]
            internal class FontInvoker : Font
            {
                /// <summary>
                /// Keyed to the Font Java class but to FontInvoker's managed type, so a wrapped
                /// object reports FontInvoker as its peer type.
                /// </summary>
                static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$Font", typeof(FontInvoker));

                /// <summary>
                /// Only wraps existing Java objects; it has no path that creates a new Java Font.
                /// </summary>
                public FontInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
                {
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                public override JniPeerMembers JniPeerMembers => _members;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                protected override Type ThresholdType => _members.ManagedPeerType;
            }

            /// <summary>
            /// Holder for two integer colours, one for the oval's ready stroke and one for its
            /// not-ready stroke; unlike the font classes, both values can also be changed after
            /// creation.
            /// </summary>
            [Register("com/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance", DoNotGenerateAcw = true)]
            public sealed class GenuinePresenceAssurance : Java.Lang.Object
            {
                static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance", typeof(GenuinePresenceAssurance));

                internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                public override JniPeerMembers JniPeerMembers => _members;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                protected override Type ThresholdType => _members.ManagedPeerType;

                internal GenuinePresenceAssurance(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Uses the Java no-argument constructor, so both colours start with whatever
                /// values the Java class assigns.
                /// </summary>
                [Register(".ctor", "()V", "")]
                public unsafe GenuinePresenceAssurance() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    const string signature = "()V";
                    // A null argument block is passed because the ()V signature takes no
                    // parameters.
                    JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, null);
                }

                /// <summary>
                /// Argument order must match the (II)V signature: the ready colour goes first and
                /// the not-ready colour second.
                /// </summary>
                [Register(".ctor", "(II)V", "")]
                public unsafe GenuinePresenceAssurance(int readyOvalStrokeColor, int notReadyOvalStrokeColor) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    const string signature = "(II)V";
                    JniArgumentValue* args = stackalloc JniArgumentValue[2];
                    args[0] = new JniArgumentValue(readyOvalStrokeColor);
                    args[1] = new JniArgumentValue(notReadyOvalStrokeColor);
                    JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }

                /// <summary>
                /// Getter and setter each make a separate JNI call, so a value written here is
                /// immediately visible to Java code holding the same object.
                /// </summary>
                public unsafe int NotReadyOvalStrokeColor
                {
                    [Register("getNotReadyOvalStrokeColor", "()I", "")]
                    get
                    {
                        return _members.InstanceMethods.InvokeNonvirtualInt32Method("getNotReadyOvalStrokeColor.()I", this, null);
                    }
                    [Register("setNotReadyOvalStrokeColor", "(I)V", "")]
                    set
                    {
                        // The new value is boxed as a single int argument; the Java setter applies
                        // it in place and returns nothing.
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(value);
                        _members.InstanceMethods.InvokeNonvirtualVoidMethod("setNotReadyOvalStrokeColor.(I)V", this, args);
                    }
                }

                /// <summary>
                /// Same read-through and write-through behaviour as NotReadyOvalStrokeColor, but
                /// for the ready colour.
                /// </summary>
                public unsafe int ReadyOvalStrokeColor
                {
                    [Register("getReadyOvalStrokeColor", "()I", "")]
                    get
                    {
                        return _members.InstanceMethods.InvokeNonvirtualInt32Method("getReadyOvalStrokeColor.()I", this, null);
                    }
                    [Register("setReadyOvalStrokeColor", "(I)V", "")]
                    set
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(value);
                        _members.InstanceMethods.InvokeNonvirtualVoidMethod("setReadyOvalStrokeColor.(I)V", this, args);
                    }
                }

                /// <summary>
                /// First data-class component, read from Java each time.
                /// </summary>
                [Register("component1", "()I", "")]
                public unsafe int Component1()
                {
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method("component1.()I", this, null);
                }

                /// <summary>
                /// Second data-class component, read from Java each time.
                /// </summary>
                [Register("component2", "()I", "")]
                public unsafe int Component2()
                {
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method("component2.()I", this, null);
                }

                /// <summary>
                /// Java builds a new instance from both arguments; this instance's colours stay as
                /// they were.
                /// </summary>
                [Register("copy", "(II)Lcom/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance;", "")]
                public unsafe GenuinePresenceAssurance Copy(int readyOvalStrokeColor, int notReadyOvalStrokeColor)
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[2];
                    args[0] = new JniArgumentValue(readyOvalStrokeColor);
                    args[1] = new JniArgumentValue(notReadyOvalStrokeColor);
                    JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(II)Lcom/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance;", this, args);
                    return GetObject<GenuinePresenceAssurance>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Delegates to Java equals, so equality depends on the Java-side fields and not on
                /// managed identity.
                /// </summary>
                [Register("equals", "(Ljava/lang/Object;)Z", "")]
                public sealed override unsafe bool Equals(Java.Lang.Object other)
                {
                    try
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(other == null ? IntPtr.Zero : other.Handle);
                        return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, args);
                    }
                    finally
                    {
                        GC.KeepAlive(other);
                    }
                }

                [Register("hashCode", "()I", "")]
                public sealed override unsafe int GetHashCode()
                {
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
                }

                [Register("toString", "()Ljava/lang/String;", "")]
                public sealed override unsafe string ToString()
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null);
                    return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Wraps the Java singleton that exposes the default oval colours for
                /// GenuinePresenceAssurance.
                /// </summary>
                [Register("com/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance$Defaults", DoNotGenerateAcw = true)]
                public sealed class Defaults : Java.Lang.Object
                {
                    static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance$Defaults", typeof(Defaults));

                    /// <summary>
                    /// A C# const is copied into every assembly that uses it at build time, so
                    /// callers keep the value they were built with; it is not read from Java at
                    /// runtime.
                    /// </summary>
                    [Register("notReadyOvalStrokeColor")]
                    public const int NotReadyOvalStrokeColor = -1;

                    /// <summary>
                    /// Reads the Java static INSTANCE field each time it is accessed and wraps the
                    /// object it holds.
                    /// </summary>
                    [Register("INSTANCE")]
                    public static Defaults Instance
                    {
                        get
                        {
                            // The field descriptor after the dot must name the exact Java field
                            // type or the static-field lookup fails.
                            JniObjectReference value = _members.StaticFields.GetObjectValue("INSTANCE.Lcom/dalvanor/sdk/api/DalvaNor$Options$GenuinePresenceAssurance$Defaults;");
                            return GetObject<Defaults>(value.Handle, JniHandleOwnership.TransferLocalRef);
                        }
                    }

                    internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    public override JniPeerMembers JniPeerMembers => _members;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override Type ThresholdType => _members.ManagedPeerType;

                    /// <summary>
                    /// Used when wrapping the INSTANCE object read above; Defaults exposes no
                    /// public constructor.
                    /// </summary>
                    internal Defaults(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                    {
                    }

                    /// <summary>
                    /// Unlike NotReadyOvalStrokeColor, this default is an instance getter, so it is
                    /// reached through Instance and fetched from Java on every read.
                    /// </summary>
                    public unsafe int ReadyOvalStrokeColor
                    {
                        [Register("getReadyOvalStrokeColor", "()I", "")]
                        get
                        {
                            return _members.InstanceMethods.InvokeNonvirtualInt32Method("getReadyOvalStrokeColor.()I", this, null);
                        }
                    }
                }
            }

            [Register("com/dalvanor/sdk/api/DalvaNor$Options$Icon", DoNotGenerateAcw = true)]
            public abstract partial class Icon : Java.Lang.Object
            {
                /// <summary>
                /// Peer table for the abstract Java Icon class; the Icon constructors below resolve
                /// through it.
                /// </summary>
                static readonly JniPeerMembers _members = new XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$Options$Icon", typeof(Icon));

                internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                public override JniPeerMembers JniPeerMembers => _members;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                protected override Type ThresholdType => _members.ManagedPeerType;

                /// <summary>
                /// Wrapping constructor for subclasses and for existing Java Icon objects; it does
                /// not create a Java instance.
                /// </summary>
                protected Icon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Same create-bind-finish sequence as Font's marker constructor, with a null
                /// marker sent as Java null.
                /// </summary>
                [Register(".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
                public unsafe Icon(DefaultConstructorMarker _constructor_marker) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    const string signature = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
                    try
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(_constructor_marker == null ? IntPtr.Zero : _constructor_marker.Handle);
                        JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                        SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                    }
                    finally
                    {
                        GC.KeepAlive(_constructor_marker);
                    }
                }

                [Register("com/dalvanor/sdk/api/DalvaNor$Options$Icon$BitmapIcon", DoNotGenerateAcw = true)]
                public sealed partial class BitmapIcon : Icon
                {
                    /// <summary>
                    /// Raw JNI class handle taken from the member table this class resolves
                    /// through.
                    /// </summary>
                    internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    public override JniPeerMembers JniPeerMembers => _members;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    [EditorBrowsable(EditorBrowsableState.Never)]
                    protected override Type ThresholdType => _members.ManagedPeerType;

                    /// <summary>
                    /// Wraps an existing Java BitmapIcon, for example one returned from Java,
                    /// without creating a new one.
                    /// </summary>
                    internal BitmapIcon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                    {
                    }

                    /// <summary>
                    /// Creates the Java BitmapIcon around an Android Bitmap; a null bitmap is sent
                    /// as Java null.
                    /// </summary>
                    [Register(".ctor", "(Landroid/graphics/Bitmap;)V", "")]
                    public unsafe BitmapIcon(Bitmap imageBitmap) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                    {
                        if (Handle != IntPtr.Zero)
                            return;

                        const string signature = "(Landroid/graphics/Bitmap;)V";
                        try
                        {
                            JniArgumentValue* args = stackalloc JniArgumentValue[1];
                            args[0] = new JniArgumentValue(imageBitmap == null ? IntPtr.Zero : imageBitmap.Handle);
                            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                            _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                        }
                        finally
                        {
                            // The Bitmap wrapper must stay reachable until the constructor call
                            // returns, because only its raw handle was placed in args.
                            GC.KeepAlive(imageBitmap);
                        }
                    }

                    /// <summary>
                    /// Returns the Java object's current bitmap wrapped as a managed Bitmap,
                    /// fetching it from Java on every read.
                    /// </summary>
                    public unsafe Bitmap ImageBitmap
                    {
                        [Register("getImageBitmap", "()Landroid/graphics/Bitmap;", "")]
                        get
                        {
                            JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getImageBitmap.()Landroid/graphics/Bitmap;", this, null);
                            // GetObject takes over the local reference returned by the getter.
                            return GetObject<Bitmap>(result.Handle, JniHandleOwnership.TransferLocalRef);
                        }
                    }
                }
            }
        }
    }
}
