/*
 * Exposes four Java classes to .NET as managed peer wrappers: each wrapper holds a JNI reference
 * to a Java object and forwards member access across JNI. Every type keeps a static JniPeerMembers
 * table keyed by its Java class name. Its properties look up Java methods in that table by
 * "name.signature" strings, invoke them on the instance, and convert the results into .NET
 * strings, bitmaps, ints or booleans. For the two non-sealed types, each overridable Java method
 * is paired with a lazily cached delegate and a static n_ callback, so Java calls on a managed
 * subclass reach the C# override. The two sealed types are read-only wrappers that can only be
 * built around existing Java references.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Honeywell.Aidc {
	/// <summary>
	/// Register ties this class to the Java class named in the attribute. DoNotGenerateAcw=true
	/// means no Java callable wrapper is emitted for this type itself, because the Java class
	/// already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/honeywell/aidc/Signature", DoNotGenerateAcw=true)]
	public class Signature : global::Java.Lang.Object {

		/// <summary>
		/// The Register name maps this constant to the Java static field of that name. Because it
		/// is a C# const, its value is copied into every calling assembly at compile time, so
		/// changing it requires rebuilding those callers.
		/// </summary>
		[global::Android.Runtime.Register ("GUIDANCE_MOVE_DOWN")]
		public const string GuidanceMoveDown = "moveDown";

		[global::Android.Runtime.Register ("GUIDANCE_MOVE_LEFT")]
		public const string GuidanceMoveLeft = "moveLeft";

		[global::Android.Runtime.Register ("GUIDANCE_MOVE_OUT")]
		public const string GuidanceMoveOut = "moveOut";

		[global::Android.Runtime.Register ("GUIDANCE_MOVE_RIGHT")]
		public const string GuidanceMoveRight = "moveRight";

		[global::Android.Runtime.Register ("GUIDANCE_MOVE_UP")]
		public const string GuidanceMoveUp = "moveUp";

		[global::Android.Runtime.Register ("GUIDANCE_SUCCESS")]
		public const string GuidanceSuccess = "success";

		[global::Android.Runtime.Register ("GUIDANCE_UNSUPPORTED_SYMBOLOGY")]
		public const string GuidanceUnsupportedSymbology = "unsupportedSymbology";
		/// <summary>
		/// This is the per-type table of the JNI class reference and its method lookups, and every
		/// member of Signature resolves through it. Its class-name string must match the one in the
		/// class's Register attribute, or lookups target a different Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/honeywell/aidc/Signature", typeof (Signature));

		/// <summary>
		/// It is declared new so that code naming Signature.class_ref gets this Java class's handle
		/// rather than the one inherited from Java.Lang.Object.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime this type's table, so calls made through a Signature instance resolve
		/// against the Signature Java class rather than a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the Java class and managed type that the
		/// InvokeVirtual* calls compare against the instance. They use that comparison to decide
		/// how to dispatch when the instance is a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists. The transfer argument says whether
		/// this peer takes ownership of javaReference or only borrows it.
		/// </summary>
		protected Signature (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Stays null until the runtime first asks for the handler. After that it keeps the one
		/// delegate alive for as long as the registered native method may be called.
		/// </summary>
		static global::System.Delegate? cb_getGuidance;
#pragma warning disable 0169
		/// <summary>
		/// This handler is named as the third argument in the Register attribute on the Guidance
		/// getter. The runtime calls it when it binds the Java getGuidance method for a managed
		/// subclass that overrides Guidance.
		/// </summary>
		static global::System.Delegate GetGetGuidanceHandler ()
		{
			if (cb_getGuidance == null)
				cb_getGuidance = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGuidance);
			return cb_getGuidance;
		}

		/// <summary>
		/// Java enters here when getGuidance runs on an object whose managed type overrides
		/// Guidance. The method finds the managed peer, reads the virtual property so the override
		/// runs, and hands back a new Java string.
		/// </summary>
		static nint n_GetGuidance (nint jnienv, nint native__this)
		{
			// DoNotTransfer is used because native__this belongs to the Java caller; the lookup
			// must not release it.
			global::Com.Honeywell.Aidc.Signature __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.Signature> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a fresh Java string reference from the .NET string for Java to
			// receive as the return value.
			return global::Android.Runtime.JNIEnv.NewString (__this.Guidance);
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual string Guidance {
			[global::Android.Runtime.Register ("getGuidance", "()Ljava/lang/String;", "GetGetGuidanceHandler")]
			get {
				// The key is the Java method name joined to its JNI signature:
				// "()Ljava/lang/String;" means no arguments and a java.lang.String result. It must
				// match the Java method exactly or the method lookup fails.
				const string __id = "getGuidance.()Ljava/lang/String;";
				try {
					// Returns a local JNI reference to the Java result, which must be converted
					// and released on the next line.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString take over the local reference and release it
					// after copying the characters into a .NET string, so repeated reads do not
					// accumulate local references.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector delegate for getImage, following the same lazy pattern as
		/// cb_getGuidance.
		/// </summary>
		static global::System.Delegate? cb_getImage;
#pragma warning disable 0169
		static global::System.Delegate GetGetImageHandler ()
		{
			if (cb_getImage == null)
				cb_getImage = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImage);
			return cb_getImage;
		}

		/// <summary>
		/// Java enters here when getImage is overridden on the managed side. The managed Bitmap is
		/// turned back into a local JNI handle that Java receives as the return value.
		/// </summary>
		static nint n_GetImage (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.Signature __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.Signature> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Image);
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual global::Android.Graphics.Bitmap? Image {
			[global::Android.Runtime.Register ("getImage", "()Landroid/graphics/Bitmap;", "GetGetImageHandler")]
			get {
				// "()Landroid/graphics/Bitmap;" means no arguments and an android.graphics.Bitmap
				// result.
				const string __id = "getImage.()Landroid/graphics/Bitmap;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject finds or creates the managed Bitmap peer for the returned
					// reference and takes ownership of it. The property type admits a null result.
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}

	/// <summary>
	/// A Java class with a no-argument constructor, a seven-argument constructor, and six int and
	/// one boolean get/set pairs. Every getter and setter can be overridden from a managed subclass
	/// through the n_ callbacks.
	/// </summary>
	[global::Android.Runtime.Register ("com/honeywell/aidc/SignatureParameters", DoNotGenerateAcw=true)]
	public class SignatureParameters : global::Java.Lang.Object {
		/// <summary>
		/// Holds this class's own member table. It is separate from Signature's, so each type's
		/// method IDs are resolved against its own Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/honeywell/aidc/SignatureParameters", typeof (SignatureParameters));

		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object without running any Java constructor.
		/// </summary>
		protected SignatureParameters (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructors get an empty connector name because Java never calls back into a managed
		/// constructor through a registered handler.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe SignatureParameters () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be present when the Java side is the one doing the construction
			// and has activated this peer. Returning here avoids creating a second Java object for
			// the same peer.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// Passing GetType() rather than typeof(SignatureParameters) makes a managed
				// subclass get a Java object of its own Java type. Overridden methods then route
				// back to the subclass.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The handle is bound before FinishCreateInstance. If the Java constructor calls
				// an overridden method, the runtime can then find this peer.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and argument block used to start
				// it.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// "(IIIIIIZ)V" lists six Java ints followed by one boolean, in the same order as the C#
		/// parameters, with a void result as every constructor has.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(IIIIIIZ)V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe SignatureParameters (int aspectRatio, int horizontalOffset, int verticalOffset, int width, int height, int resolution, bool binarized) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(IIIIIIZ)V";
			try {
				// Seven argument slots live on the stack for the duration of this call only. Their
				// count and order must match the signature string above.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// Slots 0 to 5 carry the ints and slot 6 the boolean. If width (slot 3) and height
				// (slot 4) were swapped here, a call with width 640 and height 480 would reach
				// Java as 480 and 640, with no error raised.
				__args [0] = new JniArgumentValue (aspectRatio);
				__args [1] = new JniArgumentValue (horizontalOffset);
				__args [2] = new JniArgumentValue (verticalOffset);
				__args [3] = new JniArgumentValue (width);
				__args [4] = new JniArgumentValue (height);
				__args [5] = new JniArgumentValue (resolution);
				// The bool becomes a JNI boolean, matching the trailing Z in the signature.
				__args [6] = new JniArgumentValue (binarized);
				// The same argument block is passed to both the start and the finish of
				// construction.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Caches the connector for getAspectRatio; it stays null until a managed subclass needs
		/// the method bound.
		/// </summary>
		static global::System.Delegate? cb_getAspectRatio;
#pragma warning disable 0169
		static global::System.Delegate GetGetAspectRatioHandler ()
		{
			if (cb_getAspectRatio == null)
				cb_getAspectRatio = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAspectRatio);
			return cb_getAspectRatio;
		}

		/// <summary>
		/// The int result crosses JNI directly, so unlike the string and Bitmap callbacks above, no
		/// reference conversion is needed.
		/// </summary>
		static int n_GetAspectRatio (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.AspectRatio;
		}
#pragma warning restore 0169

		/// <summary>
		/// The _I suffix records the int parameter and keeps the setter's handler distinct from the
		/// getter's.
		/// </summary>
		static global::System.Delegate? cb_setAspectRatio_I;
#pragma warning disable 0169
		static global::System.Delegate GetSetAspectRatio_IHandler ()
		{
			if (cb_setAspectRatio_I == null)
				cb_setAspectRatio_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAspectRatio_I);
			return cb_setAspectRatio_I;
		}

		/// <summary>
		/// The value is assigned through the virtual setter, so a managed override sees every value
		/// Java stores.
		/// </summary>
		static void n_SetAspectRatio_I (nint jnienv, nint native__this, int aspectRatio)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.AspectRatio = aspectRatio;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual int AspectRatio {
			// The third Register argument names the handler the runtime calls to bind an override
			// of this getter.
			[global::Android.Runtime.Register ("getAspectRatio", "()I", "GetGetAspectRatioHandler")]
			get {
				const string __id = "getAspectRatio.()I";
				try {
					// The Java int is returned as a C# int with no further conversion.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setAspectRatio", "(I)V", "GetSetAspectRatio_IHandler")]
			set {
				const string __id = "setAspectRatio.(I)V";
				try {
					// Only one argument slot is needed, for the new value.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// The void call returns nothing to convert; the value now lives only in the
					// Java object.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector for the boolean getter, which Java names isBinarized rather than
		/// getBinarized.
		/// </summary>
		static global::System.Delegate? cb_isBinarized;
#pragma warning disable 0169
		static global::System.Delegate GetIsBinarizedHandler ()
		{
			if (cb_isBinarized == null)
				cb_isBinarized = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsBinarized);
			return cb_isBinarized;
		}

		/// <summary>
		/// Java enters here when isBinarized is overridden in a managed subclass.
		/// </summary>
		static bool n_IsBinarized (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Binarized;
		}
#pragma warning restore 0169

		/// <summary>
		/// The _Z suffix marks the boolean parameter of setBinarized.
		/// </summary>
		static global::System.Delegate? cb_setBinarized_Z;
#pragma warning disable 0169
		static global::System.Delegate GetSetBinarized_ZHandler ()
		{
			if (cb_setBinarized_Z == null)
				cb_setBinarized_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetBinarized_Z);
			return cb_setBinarized_Z;
		}

		static void n_SetBinarized_Z (nint jnienv, nint native__this, bool binarized)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Binarized = binarized;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual bool Binarized {
			// The Java method name follows the Java is-prefix naming for booleans, while the C#
			// property is simply Binarized.
			[global::Android.Runtime.Register ("isBinarized", "()Z", "GetIsBinarizedHandler")]
			get {
				const string __id = "isBinarized.()Z";
				try {
					// Returns the Java boolean converted to a C# bool.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setBinarized", "(Z)V", "GetSetBinarized_ZHandler")]
			set {
				const string __id = "setBinarized.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool is packed as a JNI boolean to match the (Z)V signature.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector for getHeight.
		/// </summary>
		static global::System.Delegate? cb_getHeight;
#pragma warning disable 0169
		static global::System.Delegate GetGetHeightHandler ()
		{
			if (cb_getHeight == null)
				cb_getHeight = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHeight);
			return cb_getHeight;
		}

		/// <summary>
		/// Reads through the virtual Height property so that a managed override supplies the value
		/// Java receives.
		/// </summary>
		static int n_GetHeight (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Height;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the connector for setHeight.
		/// </summary>
		static global::System.Delegate? cb_setHeight_I;
#pragma warning disable 0169
		static global::System.Delegate GetSetHeight_IHandler ()
		{
			if (cb_setHeight_I == null)
				cb_setHeight_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetHeight_I);
			return cb_setHeight_I;
		}

		/// <summary>
		/// Forwards Java's setHeight into the managed setter of the peer found for native__this.
		/// </summary>
		static void n_SetHeight_I (nint jnienv, nint native__this, int height)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Height = height;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual int Height {
			[global::Android.Runtime.Register ("getHeight", "()I", "GetGetHeightHandler")]
			get {
				const string __id = "getHeight.()I";
				try {
					// Calls Java getHeight on this object; the result is whatever the Java object
					// currently holds.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setHeight", "(I)V", "GetSetHeight_IHandler")]
			set {
				const string __id = "setHeight.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The C# value becomes the single int argument of setHeight.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector for getHorizontalOffset.
		/// </summary>
		static global::System.Delegate? cb_getHorizontalOffset;
#pragma warning disable 0169
		static global::System.Delegate GetGetHorizontalOffsetHandler ()
		{
			if (cb_getHorizontalOffset == null)
				cb_getHorizontalOffset = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHorizontalOffset);
			return cb_getHorizontalOffset;
		}

		/// <summary>
		/// Java callback for an overridden getHorizontalOffset; it returns the managed property's
		/// int.
		/// </summary>
		static int n_GetHorizontalOffset (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.HorizontalOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the connector for setHorizontalOffset.
		/// </summary>
		static global::System.Delegate? cb_setHorizontalOffset_I;
#pragma warning disable 0169
		static global::System.Delegate GetSetHorizontalOffset_IHandler ()
		{
			if (cb_setHorizontalOffset_I == null)
				cb_setHorizontalOffset_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetHorizontalOffset_I);
			return cb_setHorizontalOffset_I;
		}

		/// <summary>
		/// Stores Java's int through the managed setter, so an override can intercept it.
		/// </summary>
		static void n_SetHorizontalOffset_I (nint jnienv, nint native__this, int horizontalOffset)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.HorizontalOffset = horizontalOffset;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual int HorizontalOffset {
			[global::Android.Runtime.Register ("getHorizontalOffset", "()I", "GetGetHorizontalOffsetHandler")]
			get {
				const string __id = "getHorizontalOffset.()I";
				try {
					// Reads the Java getHorizontalOffset result; the value is not cached on the
					// managed side.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setHorizontalOffset", "(I)V", "GetSetHorizontalOffset_IHandler")]
			set {
				const string __id = "setHorizontalOffset.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Sends the new offset as the one int argument expected by "(I)V".
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector for getResolution.
		/// </summary>
		static global::System.Delegate? cb_getResolution;
#pragma warning disable 0169
		static global::System.Delegate GetGetResolutionHandler ()
		{
			if (cb_getResolution == null)
				cb_getResolution = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetResolution);
			return cb_getResolution;
		}

		/// <summary>
		/// Java callback returning the managed Resolution for an overriding subclass.
		/// </summary>
		static int n_GetResolution (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Resolution;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the connector for setResolution.
		/// </summary>
		static global::System.Delegate? cb_setResolution_I;
#pragma warning disable 0169
		static global::System.Delegate GetSetResolution_IHandler ()
		{
			if (cb_setResolution_I == null)
				cb_setResolution_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetResolution_I);
			return cb_setResolution_I;
		}

		/// <summary>
		/// Forwards Java's setResolution to the managed setter.
		/// </summary>
		static void n_SetResolution_I (nint jnienv, nint native__this, int resolution)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Resolution = resolution;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual int Resolution {
			[global::Android.Runtime.Register ("getResolution", "()I", "GetGetResolutionHandler")]
			get {
				const string __id = "getResolution.()I";
				try {
					// Calls Java getResolution and returns its int unchanged.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setResolution", "(I)V", "GetSetResolution_IHandler")]
			set {
				const string __id = "setResolution.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Packs the value as the single int for setResolution.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector for getVerticalOffset.
		/// </summary>
		static global::System.Delegate? cb_getVerticalOffset;
#pragma warning disable 0169
		static global::System.Delegate GetGetVerticalOffsetHandler ()
		{
			if (cb_getVerticalOffset == null)
				cb_getVerticalOffset = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetVerticalOffset);
			return cb_getVerticalOffset;
		}

		/// <summary>
		/// Java callback returning the managed VerticalOffset for an overriding subclass.
		/// </summary>
		static int n_GetVerticalOffset (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.VerticalOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the connector for setVerticalOffset.
		/// </summary>
		static global::System.Delegate? cb_setVerticalOffset_I;
#pragma warning disable 0169
		static global::System.Delegate GetSetVerticalOffset_IHandler ()
		{
			if (cb_setVerticalOffset_I == null)
				cb_setVerticalOffset_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetVerticalOffset_I);
			return cb_setVerticalOffset_I;
		}

		/// <summary>
		/// Forwards Java's setVerticalOffset to the managed setter.
		/// </summary>
		static void n_SetVerticalOffset_I (nint jnienv, nint native__this, int verticalOffset)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.VerticalOffset = verticalOffset;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual int VerticalOffset {
			[global::Android.Runtime.Register ("getVerticalOffset", "()I", "GetGetVerticalOffsetHandler")]
			get {
				const string __id = "getVerticalOffset.()I";
				try {
					// Calls Java getVerticalOffset; each read crosses JNI again.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setVerticalOffset", "(I)V", "GetSetVerticalOffset_IHandler")]
			set {
				const string __id = "setVerticalOffset.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Packs the value as the single int for setVerticalOffset.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the connector for getWidth, the last of the seven bound getters.
		/// </summary>
		static global::System.Delegate? cb_getWidth;
#pragma warning disable 0169
		static global::System.Delegate GetGetWidthHandler ()
		{
			if (cb_getWidth == null)
				cb_getWidth = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWidth);
			return cb_getWidth;
		}

		/// <summary>
		/// Java callback returning the managed Width for an overriding subclass.
		/// </summary>
		static int n_GetWidth (nint jnienv, nint native__this)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Width;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the connector for setWidth.
		/// </summary>
		static global::System.Delegate? cb_setWidth_I;
#pragma warning disable 0169
		static global::System.Delegate GetSetWidth_IHandler ()
		{
			if (cb_setWidth_I == null)
				cb_setWidth_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetWidth_I);
			return cb_setWidth_I;
		}

		/// <summary>
		/// Forwards Java's setWidth to the managed setter.
		/// </summary>
		static void n_SetWidth_I (nint jnienv, nint native__this, int width)
		{
			global::Com.Honeywell.Aidc.SignatureParameters __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Aidc.SignatureParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Width = width;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe virtual int Width {
			[global::Android.Runtime.Register ("getWidth", "()I", "GetGetWidthHandler")]
			get {
				const string __id = "getWidth.()I";
				try {
					// Calls Java getWidth and returns its int.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setWidth", "(I)V", "GetSetWidth_IHandler")]
			set {
				const string __id = "setWidth.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Packs the value as the single int for setWidth.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}
	}

	/// <summary>
	/// A sealed wrapper over a Java event class, derived from Java.Util.EventObject. Being sealed,
	/// it registers no handlers and has no n_ callbacks.
	/// </summary>
	[global::Android.Runtime.Register ("com/honeywell/aidc/TriggerStateChangeEvent", DoNotGenerateAcw=true)]
	public sealed class TriggerStateChangeEvent : global::Java.Util.EventObject {
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/honeywell/aidc/TriggerStateChangeEvent", typeof (TriggerStateChangeEvent));

		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so only this assembly can build instances, and only by wrapping an existing
		/// Java reference.
		/// </summary>
		internal TriggerStateChangeEvent (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		public unsafe bool State {
			// The empty connector name reflects that no managed subclass can override State.
			[global::Android.Runtime.Register ("getState", "()Z", "")]
			get {
				const string __id = "getState.()Z";
				try {
					// Always dispatches virtually on the Java object, with no non-virtual path to
					// choose between, which fits a type that cannot be subclassed.
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}
	}

	/// <summary>
	/// A sealed wrapper for the Java exception class named in the attribute, placed under
	/// AidcException in the managed hierarchy. It adds no members beyond the peer plumbing.
	/// </summary>
	[global::Android.Runtime.Register ("com/honeywell/aidc/UnsupportedPropertyException", DoNotGenerateAcw=true)]
	public sealed class UnsupportedPropertyException : global::Com.Honeywell.Aidc.AidcException {
		/// <summary>
		/// Holds this exception's own member table, keyed by its Java class name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/honeywell/aidc/UnsupportedPropertyException", typeof (UnsupportedPropertyException));

		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The extension method being wrapped will have the necessary trim information attached, assuming that both the wrapper and implementation are producing trim warnings.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor takes an existing handle, so instances wrap Java exception objects
		/// and are never created with new outside this assembly.
		/// </summary>
		internal UnsupportedPropertyException (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
#pragma warning restore 1591
