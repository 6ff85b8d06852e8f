/*
 * Declares a small part of the DAO COM object model: an engine that opens or compacts a database,
 * a database that can be closed and lists its table definitions, and a table definition that
 * exposes its Connect string. Each interface is bound to its COM counterpart by its Guid, and
 * TypeIdentifier makes it equivalent to any other type with the same identity, so these local
 * declarations are used in place of a full DAO interop assembly.
 */
namespace dao {
    
    
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    [ComImport()]
    [Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    [System.Reflection.DefaultMemberAttribute("Workspaces")]
    public interface _DBEngine : _DAO {
        
        [DispId(1610809358)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Database OpenDatabase([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Options, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object ReadOnly, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Connect);

        [DispId(1610809354)]
        void CompactDatabase([In()] [MarshalAs(UnmanagedType.BStr)] string SrcName, [In()] [MarshalAs(UnmanagedType.BStr)] string DstName, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object DstLocale, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Options, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object SrcLocale);
    }

    /// <summary>
    /// It has the same Guid as _DBEngine and no members of its own, so it names the same interface.
    /// </summary>
    [ComImport()]
    [Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    public interface DBEngine : _DBEngine {
    }

    [ComImport()]
    [Guid("0000000A-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    public interface _DAO {
    }

    [ComImport()]
    [Guid("000000A0-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    public interface _Collection {
    }

    [ComImport()]
    [Guid("000000A2-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    public interface _DynaCollection : _Collection {
    }

    [ComImport()]
    [Guid("00000049-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    public interface TableDef : _DAO {

        string Connect {
            [DispId(1610809352)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    
    [Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    [ComImport()]
    [System.Reflection.DefaultMemberAttribute("TableDefs")]
    public interface Database : _DAO {
        
        [DispId(1610809358)]
        void Close();

        TableDefs TableDefs {
            // DispId 0 marks the default member, which here is the TableDefs collection.
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    [Guid("0000004B-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifierAttribute()]
    [ComImport()]
    public interface TableDefs : _DynaCollection, _Collection, System.Collections.IEnumerable {
        
        /// <summary>
        /// Item is an object marshalled as a VARIANT, so the caller passes whatever key type the
        /// collection accepts.
        /// </summary>
        TableDef this[[In()] [MarshalAs(UnmanagedType.Struct)] object Item] {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
