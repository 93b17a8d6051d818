/*
 * Binds a Java enum class to .NET. Every member goes through the shared JNI member table
 * `_members`, which is keyed by the Java class path. Each member reads a field or invokes a method
 * using a JNI name-plus-signature string. The static properties fetch enum constants from static
 * fields, and `ValueOf` and `Values` call the standard static enum methods. Managed instances come
 * only from existing Java handles, through the internal constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace dalvaNor.NET.Android {
	[global::Android.Runtime.Register ("com/dalvanor/sdk/core/cameray/Orientation", DoNotGenerateAcw=true)]
	public sealed class Orientation : global::Java.Lang.Enum {


		[global::Android.Runtime.Register ("kA")]
		public int KA {
			get {
				// The key joins the field name and its JNI type descriptor, where `I` is int. The
				// getter and setter must use the same key to address the same Java field.
				return _members.InstanceFields.GetInt32Value ("kA.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("kA.I", this, value);
			}
		}

		[global::Android.Runtime.Register ("kr")]
		public static global::dalvaNor.NET.Android.Orientation Kr {
			get {
				// Each call reads the static field again through JNI. `TransferLocalRef` gives the
				// wrapper ownership of the returned local reference, so that reference is not
				// deleted here.
				return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.Orientation> (_members.StaticFields.GetObjectValue ("kr.Lcom/dalvanor/sdk/core/cameray/Orientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("kt")]
		public static global::dalvaNor.NET.Android.Orientation Kt {
			get {
				return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.Orientation> (_members.StaticFields.GetObjectValue ("kt.Lcom/dalvanor/sdk/core/cameray/Orientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("ku")]
		public static global::dalvaNor.NET.Android.Orientation Ku {
			get {
				return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.Orientation> (_members.StaticFields.GetObjectValue ("ku.Lcom/dalvanor/sdk/core/cameray/Orientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("kv")]
		public static global::dalvaNor.NET.Android.Orientation Kv {
			get {
				return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.Orientation> (_members.StaticFields.GetObjectValue ("kv.Lcom/dalvanor/sdk/core/cameray/Orientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// This is the JNI class handle held by `_members`. It is shared by all instances and stays
		/// valid for as long as `_members` holds it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Used by TypeMapping")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The runtime uses this table to resolve the field and method IDs named by the string
			// keys in this class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Used by TypeMapping")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The return value of the source method does not have matching annotations.", Justification = "Used by TypeMapping")]
		protected override IntPtr ThresholdClass {
			// Together with `ThresholdType`, this tells the Java.Interop runtime which Java class
			// and managed type this binding stands for.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Used by TypeMapping")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this to wrap an existing Java object. `transfer` states whether the
		/// new wrapper takes over ownership of the handle.
		/// </summary>
		internal Orientation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("gt", "()Z", "")]
		public unsafe bool Gt ()
		{
			const string __id = "gt.()Z";

			// `()Z` means the method takes no arguments and returns a boolean. Because the call is
			// nonvirtual, this class's own implementation runs directly.
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.core.cameray']/class[@name='Orientation']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/dalvanor/sdk/core/cameray/Orientation;", "")]
		public static unsafe global::dalvaNor.NET.Android.Orientation ValueOf (string name)
		{
			// `NewString` creates a Java string local reference. The finally block deletes it even
			// when the call throws, for example when Java `valueOf` rejects an unknown name.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				// One slot on the stack is enough, because the signature has exactly one String
				// parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/dalvanor/sdk/core/cameray/Orientation;", __args);
				return global::Java.Lang.Object.GetObject<global::dalvaNor.NET.Android.Orientation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanor.sdk.core.cameray']/class[@name='Orientation']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/dalvanor/sdk/core/cameray/Orientation;", "")]
		public static unsafe global::dalvaNor.NET.Android.Orientation[] Values ()
		{
			const string __id = "values.()[Lcom/dalvanor/sdk/core/cameray/Orientation;";
			try {
				// Passing null as the argument pointer matches the empty parameter list of
				// `values()`.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// `GetArray` builds a managed array of wrappers from the returned Java array.
				// `TransferLocalRef` lets it release the local reference when it is done.
				return (global::dalvaNor.NET.Android.Orientation[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::dalvaNor.NET.Android.Orientation));
			} finally {
			}
		}

		/// <summary>
		/// Created once per type. Every property and method above depends on it, so the Java class
		/// path here must match the `Register` attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dalvanor/sdk/core/cameray/Orientation", typeof (Orientation));
	}
}
