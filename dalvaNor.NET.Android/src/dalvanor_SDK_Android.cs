/*
 * Exposes a Java SDK class and its nested types to .NET through JNI: an orientation enum, an
 * invoker that wraps any Java object implementing the Session interface, and an abstract State
 * class with four nested subclasses. Each managed call does the same things. It builds a JNI
 * argument array, calls the Java member through a peer-members table or a lazily fetched method
 * ID, then turns the returned local reference into a managed string or wrapper and releases the
 * reference. The n_ callbacks work the other way round, letting Java call into a managed ISession
 * implementation. Constructors either adopt an existing Java instance or create one with the
 * StartCreateInstance, SetHandle, FinishCreateInstance sequence.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Kotlin.Jvm.Internal;
using Xamarin.KotlinX.Coroutines.Flow;
namespace dalvaNor.NET.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']"
	[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor", DoNotGenerateAcw=true)]
	public sealed partial class DalvaNor : global::Java.Lang.Object {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/enum[@name='Orientation']"
		[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$Orientation", DoNotGenerateAcw=true)]
		public sealed partial class Orientation : global::Java.Lang.Enum {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/enum[@name='Orientation']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/dalvanor/sdk/api/DalvaNor$Orientation;", "")]
			public static unsafe global::dalvaNor.NET.Android.DalvaNor.Orientation ValueOf (string? value)
			{
				// The id joins the Java method name with its JNI signature; the peer-members table
				// uses it to find and cache the static method ID, so it must match the Java
				// declaration exactly or the lookup fails at run time.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/dalvanor/sdk/api/DalvaNor$Orientation;";
				// NewString returns a new local reference, which the finally block releases. A
				// null value becomes a JNI null reference, and Java's enum valueOf rejects that
				// with a NullPointerException. A name that matches no constant makes valueOf throw
				// IllegalArgumentException. Either exception reaches the caller as a managed
				// exception.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// The one-slot argument array lives on the stack; that is enough because JNI
					// reads the arguments only during the call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// TransferLocalRef hands the returned reference to GetObject, which reuses or
					// creates the managed peer and releases the reference; the as cast yields null
					// instead of throwing if the peer is not an Orientation.
					return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.Orientation> (__rm.Handle, JniHandleOwnership.TransferLocalRef) as global::dalvaNor.NET.Android.DalvaNor.Orientation;
				} finally {
					// Runs even when the Java call throws, so the argument string's local
					// reference is released on every path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/enum[@name='Orientation']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/dalvanor/sdk/api/DalvaNor$Orientation;", "")]
			public static unsafe global::dalvaNor.NET.Android.DalvaNor.Orientation[] Values ()
			{
				const string __id = "values.()[Lcom/dalvanor/sdk/api/DalvaNor$Orientation;";
				// Null is passed for the argument array because values takes no parameters.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the Java array into a new managed array, wrapping each element,
				// and releases the array's local reference. Each call therefore returns a separate
				// managed array.
				return (global::dalvaNor.NET.Android.DalvaNor.Orientation[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::dalvaNor.NET.Android.DalvaNor.Orientation));
			}

			/// <summary>
			/// Holds the Java class and cached member IDs for the enum, shared by ValueOf and
			/// Values; the class name must match the Register attribute so both look up members on
			/// the same Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/api/DalvaNor$Orientation", typeof (Orientation));
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']"
		[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$Session", DoNotGenerateAcw=true)]
		internal partial class ISessionInvoker : global::Java.Lang.Object, global::dalvaNor.NET.Android.DalvaNor.ISession {
			/// <summary>
			/// Global reference to the wrapped object's runtime class, created in the constructor
			/// and deleted in Dispose; every method ID below is looked up against it, so it must
			/// stay valid while any member is called.
			/// </summary>
			nint class_ref;
			/// <summary>
			/// Names the Session interface itself rather than the object's class; Validate checks
			/// incoming handles against it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/api/DalvaNor$Session", typeof (ISessionInvoker));

			/// <summary>
			/// Read on each use from the peer-members table; Validate passes it to the instance-of
			/// test.
			/// </summary>
			static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Returns the object's own runtime class instead of the interface, matching the class
			/// that the method IDs are resolved against.
			/// </summary>
			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a raw handle as ISession; GetObject returns an existing managed peer when one
			/// is registered for the handle, otherwise creates one, and applies the given ownership
			/// rule to the handle.
			/// </summary>
			public static new global::dalvaNor.NET.Android.DalvaNor.ISession GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs inside the base constructor call, before the base takes the handle. A
				// handle whose object does not implement Session is rejected with
				// InvalidCastException, naming both types, before any wrapper exists.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dalvanor.sdk.api.DalvaNor.Session"));
				// Returns the handle unchanged so the check can sit directly in the base
				// constructor argument.
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The global reference is deleted only when set, and then zeroed so a second
				// Dispose does not delete it again; the base then releases the object handle
				// itself.
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ISessionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// By this point Handle is set. The class comes back as a local reference, is
				// promoted to a global one that outlives this call, and the local one is freed at
				// once.
				var lref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (lref);
				JNIEnv.DeleteLocalRef (lref);
			}

			/// <summary>
			/// Cached delegate for the getBaseUrl callback, created on first request and then
			/// reused for every later Java call.
			/// </summary>
			static Delegate? cb_getBaseUrl;
			static Delegate GetGetBaseUrlHandler ()
			{
				if (cb_getBaseUrl == null)
					cb_getBaseUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBaseUrl);
				return cb_getBaseUrl;
			}

			static IntPtr n_GetBaseUrl (IntPtr jnienv, IntPtr native__this)
			{
				// Runs when Java calls getBaseUrl on a managed implementation. DoNotTransfer
				// leaves the caller's this reference owned by Java, and the ! means a missing peer
				// throws. NewString creates a new local reference that JNI returns to the Java
				// caller.
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.BaseUrl);
			}
#pragma warning disable 0169
			/// <summary>
			/// Same lazy delegate pattern as cb_getBaseUrl, here for getState.
			/// </summary>
			static Delegate? cb_getState;
#pragma warning restore 0169
#pragma warning disable 0169
			static Delegate GetGetStateHandler ()
			{
				if (cb_getState == null)
					cb_getState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetState);
				return cb_getState;
			}

			static IntPtr n_GetState (IntPtr jnienv, IntPtr native__this)
			{
				// ToLocalJniHandle returns a new local reference to the Java object behind the
				// managed StateFlow, which becomes the value Java receives.
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.State);
			}
#pragma warning restore 0169
			/// <summary>
			/// Same lazy delegate pattern, for getToken.
			/// </summary>
			static Delegate? cb_getToken;
#pragma warning disable 0169
			static Delegate GetGetTokenHandler ()
			{
				if (cb_getToken == null)
					cb_getToken = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetToken);
				return cb_getToken;
			}

			static IntPtr n_GetToken (IntPtr jnienv, IntPtr native__this)
			{
				// Like n_GetBaseUrl, converts the managed Token string into a new Java string for
				// the caller.
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Token);
			}
#pragma warning restore 0169
			static Delegate? cb_getUiState;
#pragma warning disable 0169
			static Delegate GetGetUiStateHandler ()
			{
				if (cb_getUiState == null)
					cb_getUiState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUiState);
				return cb_getUiState;
			}

			static IntPtr n_GetUiState (IntPtr jnienv, IntPtr native__this)
			{
				// Same conversion as n_GetState, applied to UiState.
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.UiState);
			}
#pragma warning restore 0169
			static Delegate? cb_getUuid;
#pragma warning disable 0169
			static Delegate GetGetUuidHandler ()
			{
				if (cb_getUuid == null)
					cb_getUuid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUuid);
				return cb_getUuid;
			}

			static IntPtr n_GetUuid (IntPtr jnienv, IntPtr native__this)
			{
				// Hands the Java object behind the managed Uuid wrapper back as a new local
				// reference.
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Uuid);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cancel and Start return nothing, so their callbacks only forward the call and
			/// marshal no result back.
			/// </summary>
			static Delegate? cb_cancel;
#pragma warning disable 0169
			static Delegate GetCancelHandler ()
			{
				if (cb_cancel == null)
					cb_cancel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Cancel);
				return cb_cancel;
			}

			static void n_Cancel (IntPtr jnienv, IntPtr native__this)
			{
				// Resolves the managed peer for Java's this without taking ownership, then runs
				// its Cancel.
				global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Cancel ();
			}
#pragma warning restore 0169

			static Delegate? cb_start;
#pragma warning disable 0169
			static Delegate GetStartHandler ()
			{
				if (cb_start == null)
					cb_start = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Start);
				return cb_start;
			}

			static void n_Start (IntPtr jnienv, IntPtr native__this)
			{
				// Forwards a Java start call to the managed implementation's Start in the same
				// way.
				global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.ISession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Start ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for getBaseUrl, cached per wrapper instance because it is resolved against
			/// this object's own class_ref, not the interface.
			/// </summary>
			IntPtr id_getBaseUrl;
			public unsafe string BaseUrl {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='getBaseUrl' and count(parameter)=0]"
				get {
					// Zero means the ID has not been looked up yet; the first access resolves it,
					// and a name or signature the class lacks raises NoSuchMethodError.
					if (id_getBaseUrl == IntPtr.Zero)
						id_getBaseUrl = JNIEnv.GetMethodID (class_ref, "getBaseUrl", "()Ljava/lang/String;");
					// CallObjectMethod returns a local reference to a Java string; GetString
					// converts it to a managed string and, with TransferLocalRef, frees the
					// reference.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBaseUrl), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			IntPtr id_getState;
			public unsafe global::Xamarin.KotlinX.Coroutines.Flow.IStateFlow State {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='getState' and count(parameter)=0]"
				get {
					if (id_getState == IntPtr.Zero)
						id_getState = JNIEnv.GetMethodID (class_ref, "getState", "()Lkotlinx/coroutines/flow/StateFlow;");
					// GetObject wraps the returned StateFlow reference, reusing an existing peer
					// when there is one, and takes ownership of the local reference.
					return global::Java.Lang.Object.GetObject<global::Xamarin.KotlinX.Coroutines.Flow.IStateFlow> (JNIEnv.CallObjectMethod  (Handle, id_getState), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			IntPtr id_getToken;
			public unsafe string Token {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='getToken' and count(parameter)=0]"
				get {
					if (id_getToken == IntPtr.Zero)
						id_getToken = JNIEnv.GetMethodID (class_ref, "getToken", "()Ljava/lang/String;");
					// Same lookup-then-call sequence as BaseUrl, for getToken.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getToken), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			IntPtr id_getUiState;
			public unsafe global::Xamarin.KotlinX.Coroutines.Flow.IStateFlow UiState {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='getUiState' and count(parameter)=0]"
				get {
					if (id_getUiState == IntPtr.Zero)
						id_getUiState = JNIEnv.GetMethodID (class_ref, "getUiState", "()Lkotlinx/coroutines/flow/StateFlow;");
					// Same as State, but calls getUiState for a separate StateFlow.
					return global::Java.Lang.Object.GetObject<global::Xamarin.KotlinX.Coroutines.Flow.IStateFlow> (JNIEnv.CallObjectMethod  (Handle, id_getUiState), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			IntPtr id_getUuid;
			public unsafe global::Java.Util.UUID Uuid {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='getUuid' and count(parameter)=0]"
				get {
					if (id_getUuid == IntPtr.Zero)
						id_getUuid = JNIEnv.GetMethodID (class_ref, "getUuid", "()Ljava/util/UUID;");
					// Returns the Java UUID wrapper as it is; no conversion to System.Guid takes
					// place.
					return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (JNIEnv.CallObjectMethod  (Handle, id_getUuid), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			IntPtr id_cancel;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='cancel' and count(parameter)=0]"
			public unsafe void Cancel ()
			{
				// Same lazy method-ID lookup as the getters, but the Java method is void, so
				// nothing is converted back.
				if (id_cancel == IntPtr.Zero)
					id_cancel = JNIEnv.GetMethodID (class_ref, "cancel", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_cancel);
			}

			IntPtr id_start;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/interface[@name='Session']/method[@name='start' and count(parameter)=0]"
			public unsafe void Start ()
			{
				if (id_start == IntPtr.Zero)
					id_start = JNIEnv.GetMethodID (class_ref, "start", "()V");
				// A Java exception thrown by start comes out of CallVoidMethod as a managed
				// exception.
				JNIEnv.CallVoidMethod  (Handle, id_start);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']"
		[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$State", DoNotGenerateAcw=true)]
		public abstract partial class State : global::Java.Lang.Object {
			/// <summary>
			/// Class reference for the Java State class; new hides the inherited member of the same
			/// name, and each nested subclass hides it again with its own.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returning State's own table makes the base Java.Lang.Object resolve members against
			/// State, not against its parent.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Points at State's Java class, the class the base Java.Lang.Object treats as this
			/// wrapper's own.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Adopts an existing Java State object; the subclasses pass their handle and ownership
			/// through here.
			/// </summary>
			protected State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/constructor[@name='DalvaNor.State' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::Android.Runtime.Register (".ctor", "(ZLkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe State (bool isFinal, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when this managed object is being built as the peer of a
				// Java object that already exists; running the Java constructor again would create
				// a second object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Two slots, the boolean and then the marker, in the order the JNI signature
					// lists them.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (isFinal);
					// A null marker is sent as a JNI null reference; otherwise the marker's own
					// handle is used.
					__args [1] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// StartCreateInstance allocates the Java object for GetType(), so a managed
					// subclass gets its own Java type. SetHandle must come before
					// FinishCreateInstance, so this object owns the new reference before the Java
					// constructor is called on it.
					var __r = _members.InstanceMethods.StartCreateInstance ("(ZLkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ZLkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker's managed wrapper alive until the Java call returns, so its
					// handle cannot be released by collection partway through.
					GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/method[@name='isFinal' and count(parameter)=0]"
			public unsafe bool IsFinal {
				[global::Android.Runtime.Register ("isFinal", "()Z", "")]
				get {
					const string __id = "isFinal.()Z";
				// The call is nonvirtual and runs State's own isFinal, so an override of isFinal
				// in a Java subclass is bypassed; null is passed because the method takes no
				// arguments.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Shared by every State member above; the name must match the Register attribute so
			/// member lookups reach the same Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/api/DalvaNor$State", typeof (State));

			// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']"
			[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$State$Canceled", DoNotGenerateAcw=true)]
			public sealed partial class Canceled : global::dalvaNor.NET.Android.DalvaNor.State {
				/// <summary>
				/// Shadows State.class_ref with the Canceled class, so code inside this type
				/// resolves the subclass.
				/// </summary>
				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Adopts an existing Java Canceled object; being internal, outside code gets
				/// instances from Java or through the public constructor.
				/// </summary>
				internal Canceled (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/constructor[@name='DalvaNor.State.Canceled' and count(parameter)=1 and parameter[1][@type='com.dalvanor.sdk.api.DalvaNor.Canceler']]"
				[global::Android.Runtime.Register (".ctor", "(Lcom/dalvanor/sdk/api/DalvaNor$Canceler;)V", "")]
				public unsafe Canceled (global::dalvaNor.NET.Android.DalvaNor.Canceler? canceler) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// Skips Java construction when the peer is being built for a Java object that
					// already exists.
					if (Handle != IntPtr.Zero)
						return;

					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// A null canceler is sent as a JNI null reference; the Java constructor
						// decides whether it accepts it.
						__args [0] = new JniArgumentValue (canceler == null ? IntPtr.Zero : ((global::Java.Lang.Object) canceler).Handle);
						// Same three-step creation as State's constructor, using the Canceler
						// signature.
						var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/dalvanor/sdk/api/DalvaNor$Canceler;)V", GetType (), __args);
						SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
						_members.InstanceMethods.FinishCreateInstance ("(Lcom/dalvanor/sdk/api/DalvaNor$Canceler;)V", this, __args);
					} finally {
						// Holds the canceler's wrapper alive until the constructor call has
						// finished.
						GC.KeepAlive (canceler);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/method[@name='getCanceler' and count(parameter)=0]"
				public unsafe global::dalvaNor.NET.Android.DalvaNor.Canceler Canceler {
					[global::Android.Runtime.Register ("getCanceler", "()Lcom/dalvanor/sdk/api/DalvaNor$Canceler;", "")]
					get {
						const string __id = "getCanceler.()Lcom/dalvanor/sdk/api/DalvaNor$Canceler;";
						// Nonvirtual call to Canceled's getCanceler; the result reuses an existing
						// Canceler peer when the Java object already has one.
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.Canceler> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/method[@name='component1' and count(parameter)=0]"
				[global::Android.Runtime.Register ("component1", "()Lcom/dalvanor/sdk/api/DalvaNor$Canceler;", "")]
				public unsafe global::dalvaNor.NET.Android.DalvaNor.Canceler Component1 ()
				{
					// component1 is a separate Java method; this wrapper calls it the same way as
					// the Canceler getter does getCanceler.
					const string __id = "component1.()Lcom/dalvanor/sdk/api/DalvaNor$Canceler;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.Canceler> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.dalvanor.sdk.api.DalvaNor.Canceler']]"
				[global::Android.Runtime.Register ("copy", "(Lcom/dalvanor/sdk/api/DalvaNor$Canceler;)Lcom/dalvanor/sdk/api/DalvaNor$State$Canceled;", "")]
				public unsafe global::dalvaNor.NET.Android.DalvaNor.State.Canceled Copy (global::dalvaNor.NET.Android.DalvaNor.Canceler? canceler)
				{
					const string __id = "copy.(Lcom/dalvanor/sdk/api/DalvaNor$Canceler;)Lcom/dalvanor/sdk/api/DalvaNor$State$Canceled;";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (canceler == null ? IntPtr.Zero : ((global::Java.Lang.Object) canceler).Handle);
						// Sends the given canceler to Java's copy and wraps the Java object it
						// returns as Canceled.
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.State.Canceled> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
					} finally {
						GC.KeepAlive (canceler);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
				[global::Android.Runtime.Register ("equals", "(Ljava/lang/Object;)Z", "")]
				public sealed override unsafe bool Equals (global::Java.Lang.Object? other)
				{
					const string __id = "equals.(Ljava/lang/Object;)Z";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// Equality is decided by Java's equals, not by managed reference identity;
						// a null other is sent as a JNI null reference.
						__args [0] = new JniArgumentValue (other == null ? IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
					} finally {
						GC.KeepAlive (other);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/method[@name='hashCode' and count(parameter)=0]"
				[global::Android.Runtime.Register ("hashCode", "()I", "")]
				public sealed override unsafe int GetHashCode ()
				{
					const string __id = "hashCode.()I";
					// The hash comes from Java's hashCode, so managed hash tables keyed by these
					// wrappers agree with the Java equals used above.
					return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Canceled']/method[@name='toString' and count(parameter)=0]"
				[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
				public sealed override unsafe string ToString ()
				{
					const string __id = "toString.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetString turns the returned Java string into a managed one and frees its
					// local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}

				/// <summary>
				/// The Canceled table that every member in this class calls through, separate from
				/// State's.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/api/DalvaNor$State$Canceled", typeof (Canceled));
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Connected']"
			[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$State$Connected", DoNotGenerateAcw=true)]
			public sealed partial class Connected : global::dalvaNor.NET.Android.DalvaNor.State {

				// Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Connected']/field[@name='INSTANCE']"
				[Register ("INSTANCE")]
				public static global::dalvaNor.NET.Android.DalvaNor.State.Connected? Instance {
					get {
						// Reads the Java static INSTANCE field on each access; GetObject reuses
						// the managed peer already registered for that object when there is one,
						// and yields null if the field holds null.
						return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.State.Connected> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/dalvanor/sdk/api/DalvaNor$State$Connected;").Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Only wraps an existing Java object; with no public constructor, the static
				/// Instance is the managed way to reach it.
				/// </summary>
				internal Connected (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/api/DalvaNor$State$Connected", typeof (Connected));
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Connecting']"
			[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$State$Connecting", DoNotGenerateAcw=true)]
			public sealed partial class Connecting : global::dalvaNor.NET.Android.DalvaNor.State {

				// Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Connecting']/field[@name='INSTANCE']"
				[Register ("INSTANCE")]
				public static global::dalvaNor.NET.Android.DalvaNor.State.Connecting? Instance {
					get {
						// Same static-field read as Connected.Instance, for the Connecting object.
						return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.State.Connecting> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/dalvanor/sdk/api/DalvaNor$State$Connecting;").Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Only wraps an existing Java object; the static Instance gives managed access to
				/// it.
				/// </summary>
				internal Connecting (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/api/DalvaNor$State$Connecting", typeof (Connecting));
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']"
			[global::Android.Runtime.Register ("com/dalvanor/sdk/api/DalvaNor$State$Error", DoNotGenerateAcw=true)]
			public sealed partial class Error : global::dalvaNor.NET.Android.DalvaNor.State {
				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Adopts an existing Java Error object, as the other State subclasses do.
				/// </summary>
				internal Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']/constructor[@name='DalvaNor.State.Error' and count(parameter)=1 and parameter[1][@type='com.dalvanor.sdk.api.exception.DalvaNorException']]"
				[global::Android.Runtime.Register (".ctor", "(Lcom/dalvanor/sdk/api/exception/DalvaNorException;)V", "")]
				public unsafe Error (global::dalvaNor.NET.Android.DalvaNorException? exception) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// Skips Java construction when the peer is being built for a Java object that
					// already exists.
					if (Handle != IntPtr.Zero)
						return;

					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// DalvaNorException is a Throwable wrapper, so its handle is taken through
						// that base. A null exception is passed as a JNI null reference.
						__args [0] = new JniArgumentValue (exception == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) exception).Handle);
						// Same three-step creation as State's constructor, using the exception
						// signature.
						var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/dalvanor/sdk/api/exception/DalvaNorException;)V", GetType (), __args);
						SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
						_members.InstanceMethods.FinishCreateInstance ("(Lcom/dalvanor/sdk/api/exception/DalvaNorException;)V", this, __args);
					} finally {
						// Keeps the exception wrapper alive until the Java constructor has read
						// its handle.
						GC.KeepAlive (exception);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']/method[@name='getException' and count(parameter)=0]"
				public unsafe global::dalvaNor.NET.Android.DalvaNorException Exception {
					[global::Android.Runtime.Register ("getException", "()Lcom/dalvanor/sdk/api/exception/DalvaNorException;", "")]
					get {
						const string __id = "getException.()Lcom/dalvanor/sdk/api/exception/DalvaNorException;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Wraps the Java exception as DalvaNorException; GetObject reuses an existing
					// peer when the Java exception already has one.
					return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNorException> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']/method[@name='component1' and count(parameter)=0]"
				[global::Android.Runtime.Register ("component1", "()Lcom/dalvanor/sdk/api/exception/DalvaNorException;", "")]
				public unsafe global::dalvaNor.NET.Android.DalvaNorException Component1 ()
				{
					// Calls the Java component1 method, which has the same return type as
					// getException.
					const string __id = "component1.()Lcom/dalvanor/sdk/api/exception/DalvaNorException;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNorException> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.dalvanor.sdk.api.exception.DalvaNorException']]"
				[global::Android.Runtime.Register ("copy", "(Lcom/dalvanor/sdk/api/exception/DalvaNorException;)Lcom/dalvanor/sdk/api/DalvaNor$State$Error;", "")]
				public unsafe global::dalvaNor.NET.Android.DalvaNor.State.Error Copy (global::dalvaNor.NET.Android.DalvaNorException? exception)
				{
					const string __id = "copy.(Lcom/dalvanor/sdk/api/exception/DalvaNorException;)Lcom/dalvanor/sdk/api/DalvaNor$State$Error;";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// The exception handle is taken through the Throwable base, as in the
						// constructor; a null exception becomes a JNI null reference.
						__args [0] = new JniArgumentValue (exception == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) exception).Handle);
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
						// Wraps the Java object returned by copy as a new or reused Error peer.
						return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.DalvaNor.State.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
					} finally {
						GC.KeepAlive (exception);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
				[global::Android.Runtime.Register ("equals", "(Ljava/lang/Object;)Z", "")]
				public sealed override unsafe bool Equals (global::Java.Lang.Object? other)
				{
					const string __id = "equals.(Ljava/lang/Object;)Z";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (other == null ? IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
					// Java's equals decides equality, called nonvirtually on Error's own
					// implementation.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
					} finally {
						GC.KeepAlive (other);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.api']/class[@name='DalvaNor']/class[@name='State']/class[@name='Error']/method[@name='hashCode' and count(parameter)=0]"
				[global::Android.Runtime.Register ("hashCode", "()I", "")]
				public sealed override unsafe int GetHashCode ()
				{
					const string __id = "hashCode.()I";
					// Hash from Java's hashCode, kept in step with the Java equals above.
					return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				}
			}
		}
	}
}
