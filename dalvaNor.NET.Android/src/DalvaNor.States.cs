/*
 * Binds Java state and result classes to managed types so .NET code can create, read, compare and
 * print them through JNI. Each class keeps a static JniPeerMembers tied to its Java class name.
 * Each member looks up a Java method by name and JNI signature through that table, then calls that
 * exact method nonvirtually on the wrapped Java instance. Managed constructors build the Java
 * object in two phases and attach the new handle to the wrapper between them. The (nint,
 * JniHandleOwnership) constructors let the runtime wrap Java objects that already exist, such as
 * those returned by getters, Copy and the Starting INSTANCE field.
 */
using Android.Graphics;
using Android.Runtime;
using Java.Interop;

namespace dalvaNor.NET.Android
{
    public sealed partial class DalvaNor : global::Java.Lang.Object
    {
        // Represents the state of the verification process
        public abstract partial class State : global::Java.Lang.Object
        {
            public sealed partial class Error : State
            {
                /// <summary>
                /// Ties this override to the Java toString of the Error class by name and JNI
                /// signature, so the text comes from the Java side rather than from the managed
                /// default.
                /// </summary>
                [global::Android.Runtime.Register("toString", "()Ljava/lang/String;", "")]
                public sealed override unsafe string ToString()
                {
                    // Calls Java toString nonvirtually and turns the returned local reference into
                    // a .NET string; TransferLocalRef lets GetString release that reference once
                    // the characters are copied.
                    return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Member table bound to the Java class DalvaNor$State$Error; every method lookup
                /// in this class goes through it, so the class name must match the Java declaration
                /// exactly.
                /// </summary>
                private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$State$Error", typeof(Error));
            }

            /// <summary>
            /// Maps Failure onto its existing Java class; DoNotGenerateAcw means no Java callable
            /// wrapper is produced for it, so calls land on the Java class as declared.
            /// </summary>
            [global::Android.Runtime.Register("com/dalvanor/sdk/api/DalvaNor$State$Failure", DoNotGenerateAcw = true)]
            public sealed class Failure : State
            {
                /// <summary>
                /// JNI handle of the Java Failure class; new hides the base class_ref so code
                /// referring to Failure gets this subclass's class rather than State's.
                /// </summary>
                internal static new nint class_ref => _members.JniPeerType.PeerReference.Handle;

                /// <summary>
                /// Hands the base Java.Lang.Object this class's member table, so inherited members
                /// resolve against the Java Failure class instead of State.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

                /// <summary>
                /// ThresholdClass and ThresholdType tell the base binding which Java class and
                /// managed type these members belong to, which it uses to tell this exact type
                /// apart from a managed subclass when choosing how to dispatch.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override global::System.Type ThresholdType => _members.ManagedPeerType;

                /// <summary>
                /// Lets the runtime wrap a Java Failure that already exists, such as one returned
                /// by Copy; transfer says whether the wrapper takes over the given reference or
                /// must make its own.
                /// </summary>
                internal Failure(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Binds this constructor to the Java constructor that takes a single
                /// FailureResult.
                /// </summary>
                [global::Android.Runtime.Register(".ctor", "(Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;)V", "")]
                public unsafe Failure(FailureResult failureResult) : base(global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    // The base call leaves Handle at zero, so a nonzero value means this wrapper
                    // is already tied to a Java object; returning early avoids creating a second
                    // Java instance for the same peer.
                    if (Handle != System.IntPtr.Zero)
                        return;

                    try
                    {
                        // One argument slot on the stack; it only has to live for this method
                        // because every JNI call that reads it finishes before the method returns.
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        // A null FailureResult reaches Java as a null reference instead of failing
                        // on the managed side; what happens next depends on the Java constructor.
                        __args [0] = new JniArgumentValue ((failureResult == null) ? global::System.IntPtr.Zero : failureResult.Handle);
                        // StartCreateInstance makes the Java instance for GetType(), and
                        // FinishCreateInstance completes construction with the same signature and
                        // arguments; both must use the same signature string.
                        var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;)V", GetType (), __args);
                        // Attaches the new object before FinishCreateInstance, so the Java object
                        // already has this managed peer when construction completes;
                        // TransferLocalRef means the wrapper takes over the returned local
                        // reference.
                        SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance ("(Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;)V", this, __args);
                    }
                    finally
                    {
                        // Keeps failureResult, and so the Java reference behind its Handle, alive
                        // until the JNI calls that used the raw handle have returned.
                        global::System.GC.KeepAlive (failureResult);
                    }
                }

                /// <summary>
                /// Read-only; each read calls into Java, so nothing is cached on the managed side
                /// and two reads may give different wrappers only if Java returns different
                /// objects.
                /// </summary>
                public unsafe FailureResult FailureResult
                {
                    [global::Android.Runtime.Register("getFailureResult", "()Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;", "")]
                    get {
                        // GetObject returns a live managed wrapper for the same Java object when
                        // one is registered, otherwise builds one through the internal handle
                        // constructor; a Java null gives null.
                        return global::Java.Lang.Object.GetObject<DalvaNor.FailureResult> (_members.InstanceMethods.InvokeNonvirtualObjectMethod("getFailureResult.()Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Binds to the Java component1 method; the result is wrapped exactly as the
                /// FailureResult getter wraps its result.
                /// </summary>
                [global::Android.Runtime.Register("component1", "()Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;", "")]
                public unsafe FailureResult Component1()
                {
                    return global::Java.Lang.Object.GetObject<DalvaNor.FailureResult> (_members.InstanceMethods.InvokeNonvirtualObjectMethod("component1.()Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Binds to Java copy, which takes a FailureResult and returns a Failure; the
                /// signature fixes both the parameter and the return type.
                /// </summary>
                [global::Android.Runtime.Register("copy", "(Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;)Lcom/dalvanor/sdk/api/DalvaNor$State$Failure;", "")]
                public unsafe Failure Copy(FailureResult failureResult)
                {
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        // A null failureResult is sent to Java as null; the managed side does not
                        // substitute this object's current result.
                        __args [0] = new JniArgumentValue ((failureResult == null) ? global::System.IntPtr.Zero : failureResult.Handle);
                        // The Java method returns a new local reference to a Failure, which the
                        // next line wraps and takes ownership of.
                        var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(Lcom/dalvanor/sdk/api/DalvaNor$FailureResult;)Lcom/dalvanor/sdk/api/DalvaNor$State$Failure;", this, __args);
                        return global::Java.Lang.Object.GetObject<DalvaNor.State.Failure> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                        // Keeps the argument wrapper alive through the JNI call that used its raw
                        // handle.
                        global::System.GC.KeepAlive (failureResult);
                    }
                }

                /// <summary>
                /// Equality is decided by Java equals, so two separate managed wrappers can be
                /// equal when the Java side says their contents match.
                /// </summary>
                [global::Android.Runtime.Register("equals", "(Ljava/lang/Object;)Z", "")]
                public sealed override unsafe bool Equals(global::Java.Lang.Object other)
                {
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        // null becomes a Java null argument, so Equals(null) is answered by Java
                        // equals rather than by a managed shortcut.
                        __args [0] = new JniArgumentValue ((other == null) ? global::System.IntPtr.Zero : other.Handle);
                        // Nonvirtual call to Failure's own equals; the class is sealed, so no
                        // managed override exists that this could bypass.
                        return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, __args);
                    }
                    finally
                    {
                        global::System.GC.KeepAlive (other);
                    }
                }

                /// <summary>
                /// Hash comes from Java hashCode, matching Equals above, which also defers to Java;
                /// both must keep deferring to Java for hashed collections to find equal entries.
                /// </summary>
                [global::Android.Runtime.Register("hashCode", "()I", "")]
                public sealed override unsafe int GetHashCode()
                {
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
                }

                /// <summary>
                /// Text comes from Java toString, as in Error above.
                /// </summary>
                [global::Android.Runtime.Register("toString", "()Ljava/lang/String;", "")]
                public sealed override unsafe string ToString()
                {
                    return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Member table for the Java class DalvaNor$State$Failure, shared by every instance
                /// and used by every lookup in this class.
                /// </summary>
                private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$State$Failure", typeof(Failure));
            }

            /// <summary>
            /// Maps Processing onto its Java class; no Java callable wrapper is produced for it.
            /// </summary>
            [global::Android.Runtime.Register("com/dalvanor/sdk/api/DalvaNor$State$Processing", DoNotGenerateAcw = true)]
            public sealed class Processing : State
            {
                /// <summary>
                /// JNI handle of the Java Processing class, hiding the base class_ref.
                /// </summary>
                internal static new nint class_ref => _members.JniPeerType.PeerReference.Handle;

                /// <summary>
                /// Points inherited members at the Java Processing class.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

                /// <summary>
                /// Reports the Java class that these bindings belong to.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override global::System.Type ThresholdType => _members.ManagedPeerType;

                /// <summary>
                /// Used when the runtime wraps a Java Processing it received, such as the result of
                /// Copy.
                /// </summary>
                internal Processing(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Binds to the Java constructor taking a double and then a String; the signature
                /// (DLjava/lang/String;)V must list the same types, in the same order, as the
                /// arguments packed below.
                /// </summary>
                [global::Android.Runtime.Register(".ctor", "(DLjava/lang/String;)V", "")]
                public unsafe Processing(double progress, string message) : base(global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    // Skips creation when this wrapper already has a Java object, as in the other
                    // constructors.
                    if (Handle != System.IntPtr.Zero)
                        return;

                    // Copies message into a Java string before the try, so the finally block
                    // always has a reference to release whether construction succeeds or throws.
                    nint native_message = global::Android.Runtime.JNIEnv.NewString(message);
                    try
                    {
                        // Two stack slots, in the order of the Java signature: the double first,
                        // the String second.
                        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                        // progress is passed as a Java double with no range check on the managed
                        // side, so any value, including NaN, reaches the Java constructor
                        // unchanged.
                        __args [0] = new JniArgumentValue (progress);
                        __args [1] = new JniArgumentValue (native_message);
                        // Same two-phase creation as in Failure, with the attach between the
                        // phases.
                        var __r = _members.InstanceMethods.StartCreateInstance ("(DLjava/lang/String;)V", GetType (), __args);
                        SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance ("(DLjava/lang/String;)V", this, __args);
                    }
                    finally
                    {
                        // Drops only this method's local reference to the string; if the Java
                        // object stored the string, it holds its own reference and is unaffected.
                        global::Android.Runtime.JNIEnv.DeleteLocalRef(native_message);
                    }
                }

                /// <summary>
                /// Each read fetches the text from Java getMessage and converts it to a new .NET
                /// string.
                /// </summary>
                public unsafe string Message
                {
                    [global::Android.Runtime.Register("getMessage", "()Ljava/lang/String;", "")]
                    get {
                        return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Each read calls Java getProgress; the value passed to the constructor is not
                /// kept on the managed side.
                /// </summary>
                public unsafe double Progress
                {
                    [global::Android.Runtime.Register("getProgress", "()D", "")]
                    get { return _members.InstanceMethods.InvokeNonvirtualDoubleMethod("getProgress.()D", this, null); }
                }

                /// <summary>
                /// Binds to the Java component1 method, which returns a double.
                /// </summary>
                [global::Android.Runtime.Register("component1", "()D", "")]
                public unsafe double Component1()
                {
                    return _members.InstanceMethods.InvokeNonvirtualDoubleMethod("component1.()D", this, null);
                }

                /// <summary>
                /// Binds to the Java component2 method, which returns a String, converted the same
                /// way as Message.
                /// </summary>
                [global::Android.Runtime.Register("component2", "()Ljava/lang/String;", "")]
                public unsafe string Component2()
                {
                    return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("component2.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Binds to Java copy with the constructor's argument types, returning a
                /// Processing.
                /// </summary>
                [global::Android.Runtime.Register("copy", "(DLjava/lang/String;)Lcom/dalvanor/sdk/api/DalvaNor$State$Processing;", "")]
                public unsafe Processing Copy(double progress, string message)
                {
                    // The string for message is created outside the try, so the finally block can
                    // always delete it.
                    nint native_message = global::Android.Runtime.JNIEnv.NewString(message);
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                        __args [0] = new JniArgumentValue (progress);
                        __args [1] = new JniArgumentValue (native_message);
                        // Calls copy nonvirtually with both arguments; the returned local
                        // reference is wrapped on the next line.
                        var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(DLjava/lang/String;)Lcom/dalvanor/sdk/api/DalvaNor$State$Processing;", this, __args);
                        return global::Java.Lang.Object.GetObject<DalvaNor.State.Processing> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                        // Frees the temporary Java string once copy has returned.
                        global::Android.Runtime.JNIEnv.DeleteLocalRef(native_message);
                    }
                }

                /// <summary>
                /// Equality follows Java equals, as in Failure.
                /// </summary>
                [global::Android.Runtime.Register("equals", "(Ljava/lang/Object;)Z", "")]
                public sealed override unsafe bool Equals(global::Java.Lang.Object other)
                {
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue ((other == null) ? global::System.IntPtr.Zero : other.Handle);
                        // Nonvirtual call to Processing's own equals.
                        return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, __args);
                    }
                    finally
                    {
                        global::System.GC.KeepAlive (other);
                    }
                }

                /// <summary>
                /// Java hashCode keeps the hash in step with the Java-based Equals.
                /// </summary>
                [global::Android.Runtime.Register("hashCode", "()I", "")]
                public sealed override unsafe int GetHashCode()
                {
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
                }

                /// <summary>
                /// Text comes from Java toString.
                /// </summary>
                [global::Android.Runtime.Register("toString", "()Ljava/lang/String;", "")]
                public sealed override unsafe string ToString()
                {
                    return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Member table for the Java class DalvaNor$State$Processing.
                /// </summary>
                private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$State$Processing", typeof(Processing));
            }

            /// <summary>
            /// Maps Starting onto its Java class; no Java callable wrapper is produced for it.
            /// </summary>
            [global::Android.Runtime.Register("com/dalvanor/sdk/api/DalvaNor$State$Starting", DoNotGenerateAcw = true)]
            public sealed class Starting : State
            {
                /// <summary>
                /// Starting has no public constructor here, so managed code gets it from the Java
                /// static INSTANCE field, which is read afresh on every access and then wrapped.
                /// </summary>
                [global::Android.Runtime.Register("INSTANCE")]
                public static Starting Instance => global::Java.Lang.Object.GetObject<DalvaNor.State.Starting> (_members.StaticFields.GetObjectValue("INSTANCE.Lcom/dalvanor/sdk/api/DalvaNor$State$Starting;").Handle, JniHandleOwnership.TransferLocalRef);

                /// <summary>
                /// JNI handle of the Java Starting class, hiding the base class_ref.
                /// </summary>
                internal static new nint class_ref => _members.JniPeerType.PeerReference.Handle;

                /// <summary>
                /// Points inherited members at the Java Starting class.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

                /// <summary>
                /// Reports the Java class that these bindings belong to.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override global::System.Type ThresholdType => _members.ManagedPeerType;

                /// <summary>
                /// Used by GetObject when wrapping the object read from INSTANCE.
                /// </summary>
                internal Starting(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Member table for the Java class DalvaNor$State$Starting, through which the
                /// static field lookup also runs.
                /// </summary>
                private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$State$Starting", typeof(Starting));
            }

            /// <summary>
            /// Maps Success onto its Java class; no Java callable wrapper is produced for it.
            /// </summary>
            [global::Android.Runtime.Register("com/dalvanor/sdk/api/DalvaNor$State$Success", DoNotGenerateAcw = true)]
            public sealed class Success : State
            {
                /// <summary>
                /// JNI handle of the Java Success class, hiding the base class_ref.
                /// </summary>
                internal static new nint class_ref => _members.JniPeerType.PeerReference.Handle;

                /// <summary>
                /// Points inherited members at the Java Success class.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

                /// <summary>
                /// Reports the Java class that these bindings belong to.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                protected override global::System.Type ThresholdType => _members.ManagedPeerType;

                /// <summary>
                /// Used by the runtime to wrap a Java Success that already exists, such as the
                /// result of Copy.
                /// </summary>
                internal Success(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Binds to the Java constructor that takes a single SuccessResult.
                /// </summary>
                [global::Android.Runtime.Register(".ctor", "(Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;)V", "")]
                public unsafe Success(SuccessResult successResult) : base(global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    // Returns early when this wrapper is already tied to a Java object, so no
                    // second instance is made.
                    if (Handle != System.IntPtr.Zero)
                        return;

                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        // A null successResult is passed on as a Java null.
                        __args [0] = new JniArgumentValue ((successResult == null) ? global::System.IntPtr.Zero : successResult.Handle);
                        // Same two-phase creation as Failure; the signature string must match in
                        // both phases.
                        var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;)V", GetType (), __args);
                        // Attaching here gives the Java object its managed peer before
                        // construction finishes.
                        SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance ("(Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;)V", this, __args);
                    }
                    finally
                    {
                        // Keeps successResult alive until the JNI calls that used its raw handle
                        // are done.
                        global::System.GC.KeepAlive (successResult);
                    }
                }

                /// <summary>
                /// Each read calls Java getSuccessResult and wraps the returned object, reusing a
                /// registered wrapper where one exists.
                /// </summary>
                public unsafe SuccessResult SuccessResult
                {
                    [global::Android.Runtime.Register("getSuccessResult", "()Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;", "")]
                    get {
                        return global::Java.Lang.Object.GetObject<DalvaNor.SuccessResult> (_members.InstanceMethods.InvokeNonvirtualObjectMethod("getSuccessResult.()Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Binds to Java component1, wrapped as in the SuccessResult getter.
                /// </summary>
                [global::Android.Runtime.Register("component1", "()Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;", "")]
                public unsafe SuccessResult Component1()
                {
                    return global::Java.Lang.Object.GetObject<DalvaNor.SuccessResult> (_members.InstanceMethods.InvokeNonvirtualObjectMethod("component1.()Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Binds to Java copy taking a SuccessResult and returning a Success.
                /// </summary>
                [global::Android.Runtime.Register("copy", "(Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;)Lcom/dalvanor/sdk/api/DalvaNor$State$Success;", "")]
                public unsafe Success Copy(SuccessResult successResult)
                {
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue ((successResult == null) ? global::System.IntPtr.Zero : successResult.Handle);
                        // The returned local reference is wrapped and owned on the next line.
                        var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;)Lcom/dalvanor/sdk/api/DalvaNor$State$Success;", this, __args);
                        return global::Java.Lang.Object.GetObject<DalvaNor.State.Success> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                        // Keeps the argument wrapper alive through the call.
                        global::System.GC.KeepAlive (successResult);
                    }
                }

                /// <summary>
                /// Equality follows Java equals.
                /// </summary>
                [global::Android.Runtime.Register("equals", "(Ljava/lang/Object;)Z", "")]
                public sealed override unsafe bool Equals(global::Java.Lang.Object other)
                {
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue ((other == null) ? global::System.IntPtr.Zero : other.Handle);
                        // Nonvirtual call to Success's own equals.
                        return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, __args);
                    }
                    finally
                    {
                        global::System.GC.KeepAlive (other);
                    }
                }

                /// <summary>
                /// Hash from Java hashCode, consistent with the Java-based Equals.
                /// </summary>
                [global::Android.Runtime.Register("hashCode", "()I", "")]
                public sealed override unsafe int GetHashCode()
                {
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
                }

                /// <summary>
                /// Text comes from Java toString.
                /// </summary>
                [global::Android.Runtime.Register("toString", "()Ljava/lang/String;", "")]
                public sealed override unsafe string ToString()
                {
                    return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                /// <summary>
                /// Member table for the Java class DalvaNor$State$Success.
                /// </summary>
                private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$State$Success", typeof(Success));
            }
        }

        /// <summary>
        /// Concrete subclass of the abstract State, registered to the Java State class itself, so a
        /// Java State whose concrete class has no managed binding can still be wrapped.
        /// </summary>
        [global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$State", DoNotGenerateAcw=true)]
        internal class StateInvoker : State {
            /// <summary>
            /// The only constructor takes an existing handle, so this type wraps Java objects and
            /// never creates them.
            /// </summary>
            public StateInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
            {
            }

            /// <summary>
            /// Points members at the Java State class rather than at a subclass.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Reports StateInvoker as the managed type bound to this member table.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Binds typeof(StateInvoker) to the Java class DalvaNor$State.
            /// </summary>
            private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$State", typeof(StateInvoker));
        }

        // Holds the result of a successful verification, including the captured frame.
        [global::Android.Runtime.Register("com/dalvanor/sdk/api/DalvaNor$SuccessResult", DoNotGenerateAcw = true)]
        public sealed class SuccessResult : global::Java.Lang.Object
        {
            /// <summary>
            /// JNI handle of the Java SuccessResult class, hiding the base class_ref.
            /// </summary>
            internal static new nint class_ref => _members.JniPeerType.PeerReference.Handle;

            /// <summary>
            /// Points inherited members at the Java SuccessResult class.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

            /// <summary>
            /// Reports the Java class that these bindings belong to.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType => _members.ManagedPeerType;

            /// <summary>
            /// Used by GetObject when a Java SuccessResult is returned, for example by
            /// Success.SuccessResult or Copy.
            /// </summary>
            internal SuccessResult(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Binds to the Java constructor that takes an android.graphics.Bitmap.
            /// </summary>
            [global::Android.Runtime.Register(".ctor", "(Landroid/graphics/Bitmap;)V", "")]
            public unsafe SuccessResult(global::Android.Graphics.Bitmap frame) : base(global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Returns early when this wrapper already has a Java object.
                if (Handle != System.IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null frame reaches Java as a null Bitmap; no check is made on the managed
                    // side.
                    __args [0] = new JniArgumentValue ((frame == null) ? global::System.IntPtr.Zero : frame.Handle);
                    // Two-phase creation with the attach between the phases, as in the State
                    // classes.
                    var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/graphics/Bitmap;)V", GetType (), __args);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/graphics/Bitmap;)V", this, __args);
                }
                finally
                {
                    // Keeps the Bitmap wrapper alive until the JNI calls that used its handle have
                    // returned.
                    global::System.GC.KeepAlive (frame);
                }
            }

            /// <summary>
            /// Each read calls Java getFrame and wraps the Bitmap, reusing a registered wrapper for
            /// the same Java object when one exists.
            /// </summary>
            public unsafe Bitmap Frame
            {
                [global::Android.Runtime.Register("getFrame", "()Landroid/graphics/Bitmap;", "")]
                get {
                    return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod("getFrame.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Binds to Java component1, which returns a Bitmap wrapped like Frame.
            /// </summary>
            [global::Android.Runtime.Register("component1", "()Landroid/graphics/Bitmap;", "")]
            public unsafe Bitmap Component1()
            {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod("component1.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Binds to Java copy taking a Bitmap and returning a SuccessResult.
            /// </summary>
            [global::Android.Runtime.Register("copy", "(Landroid/graphics/Bitmap;)Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;", "")]
            public unsafe SuccessResult Copy(global::Android.Graphics.Bitmap frame)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((frame == null) ? global::System.IntPtr.Zero : frame.Handle);
                    // Calls copy nonvirtually; the returned local reference is wrapped and owned
                    // on the next line.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod("copy.(Landroid/graphics/Bitmap;)Lcom/dalvanor/sdk/api/DalvaNor$SuccessResult;", this, __args);
                    return global::Java.Lang.Object.GetObject<DalvaNor.SuccessResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Keeps frame alive through the call that used its raw handle.
                    global::System.GC.KeepAlive (frame);
                }
            }

            /// <summary>
            /// Equality follows Java equals, so the Java side decides how frames are compared.
            /// </summary>
            [global::Android.Runtime.Register("equals", "(Ljava/lang/Object;)Z", "")]
            public sealed override unsafe bool Equals(global::Java.Lang.Object other)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((other == null) ? global::System.IntPtr.Zero : other.Handle);
                    // Nonvirtual call to SuccessResult's own equals.
                    return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("equals.(Ljava/lang/Object;)Z", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive (other);
                }
            }

            /// <summary>
            /// Java hashCode keeps the hash consistent with Equals.
            /// </summary>
            [global::Android.Runtime.Register("hashCode", "()I", "")]
            public sealed override unsafe int GetHashCode()
            {
                return _members.InstanceMethods.InvokeNonvirtualInt32Method("hashCode.()I", this, null);
            }

            /// <summary>
            /// Text comes from Java toString.
            /// </summary>
            [global::Android.Runtime.Register("toString", "()Ljava/lang/String;", "")]
            public sealed override unsafe string ToString()
            {
                return JNIEnv.GetString(_members.InstanceMethods.InvokeNonvirtualObjectMethod("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Member table for the Java class DalvaNor$SuccessResult.
            /// </summary>
            private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/dalvanor/sdk/api/DalvaNor$SuccessResult", typeof(SuccessResult));
        }

        [global::Android.Runtime.Register("com/dalvanor/sdk/api/DalvaNor$UIState", DoNotGenerateAcw = true)]
        public abstract partial class UIState : global::Java.Lang.Object
        {
            /// <summary>
            /// JNI handle of the Java UIState class, hiding the base class_ref.
            /// </summary>
            internal static new nint class_ref => _members.JniPeerType.PeerReference.Handle;

            /// <summary>
            /// Points inherited members at the Java UIState class.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

            /// <summary>
            /// Reports the Java class that these bindings belong to, so subclasses can be told
            /// apart from UIState itself.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType => _members.ManagedPeerType;

            /// <summary>
            /// Protected because UIState is abstract; only subclasses call it, passing an existing
            /// Java handle and saying who owns that reference.
            /// </summary>
            protected UIState(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }
}
