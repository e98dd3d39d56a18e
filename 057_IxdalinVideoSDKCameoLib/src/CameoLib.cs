/*
 * Declares COM interop types for a tracker library: a collection interface and its creatable class
 * that hold IObject items, a tracker event interface whose three methods report tracked, untracked
 * and lost objects, and a sink that passes those event calls on to .NET delegates. Calls on the
 * interop types go through the runtime to the underlying COM object. The sink's delegate fields
 * start null and must be assigned before its events reach any handler.
 */
namespace Ixdalin.VideoSDK.CameoLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;
    
    
    [ComImport()]
    [Guid("ACF365A9-F452-4CD5-8FAC-35658E3E686B")]
    [TypeLibType(4160)]
    public interface IObjects : System.Collections.IEnumerable {
        /// <summary>
        /// DispId -4 is the standard COM enumeration slot, and the custom marshaler wraps the
        /// returned COM enumerator so that foreach can walk the collection.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        new System.Collections.IEnumerator GetEnumerator();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddItem([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
    }
    
    [ComImport()]
    [Guid("4CCBE0E0-A965-4D30-9707-BAC42D9DCFC7")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    public class ObjectsClass : IObjects, Objects, System.Collections.IEnumerable {
        
        /// <summary>
        /// Declared extern with no body, so the runtime carries every call to the COM object that
        /// backs this class.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddItem([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
    }
    
    /// <summary>
    /// Incoming calls are matched to these methods by dispatch id, so each id must equal the id the
    /// event source uses for that event.
    /// </summary>
    [ComImport()]
    [Guid("82CDC1D9-CA59-419B-BE7E-A584A1ED7CEF")]
    [InterfaceType(2)]
    [TypeLibType(4096)]
    public interface _IObjectTrackerEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectTracked([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectUntracked([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectLost([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
    }
    
    /// <summary>
    /// There is one delegate type per event method, and each takes the object the event concerns.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IObjectTrackerEvents_ObjectTrackedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
    
    [ComVisible(false)]
    public delegate void _IObjectTrackerEvents_ObjectUntrackedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
    
    [ComVisible(false)]
    public delegate void _IObjectTrackerEvents_ObjectLostEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] IObject pObject);
    
    /// <summary>
    /// Implements the event interface by forwarding each call to the delegate stored for that
    /// event.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IObjectTrackerEvents_SinkHelper : _IObjectTrackerEvents {
        
        public _IObjectTrackerEvents_ObjectTrackedEventHandler m_ObjectTrackedDelegate;
        
        /// <summary>
        /// Starts at zero, and nothing in this class reads or changes it.
        /// </summary>
        public int m_dwCookie;
        
        public _IObjectTrackerEvents_ObjectUntrackedEventHandler m_ObjectUntrackedDelegate;
        
        public _IObjectTrackerEvents_ObjectLostEventHandler m_ObjectLostDelegate;
        
        /// <summary>
        /// When no delegate is assigned, the call returns without doing anything, so an event with
        /// no handler is dropped quietly; the other two event methods behave the same way.
        /// </summary>
        public void ObjectTracked(IObject a) {
            if ((this.m_ObjectTrackedDelegate != null)) {
                this.m_ObjectTrackedDelegate(a);
                return;
            }
        }
        
        public void ObjectUntracked(IObject a) {
            if ((this.m_ObjectUntrackedDelegate != null)) {
                this.m_ObjectUntrackedDelegate(a);
                return;
            }
        }
        
        public void ObjectLost(IObject a) {
            if ((this.m_ObjectLostDelegate != null)) {
                this.m_ObjectLostDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create a sink, and each new sink starts with
        /// no handlers and a zero cookie.
        /// </summary>
        internal _IObjectTrackerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ObjectTrackedDelegate = null;
            this.m_ObjectUntrackedDelegate = null;
            this.m_ObjectLostDelegate = null;
        }
    }
}
