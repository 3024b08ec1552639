namespace Vallara.SQLBase.Data
{
	/// <summary>
	/// Specifies an OLE DB-like Schema Object Enumeration. This enum is used in with the GetSchema() method.
	/// </summary>
	public enum SQLBaseSchemaGuid
	{
		/// <summary>
		/// Specifies an TABLES-like schema.  
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE
		/// </remarks>
		Tables = 1,
		/// <summary>
		/// Specifies an COLUMNS-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMANAME, TABLENAME, COLUMN_NAME 
		/// </remarks>
		Columns = 2,
		/// <summary>
		/// Specifies an TABLES_INFO-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE 
		/// </remarks>
		Tables_Info = 3,
		/// <summary>
		/// Specifies an PROVIDER_TYPES-like schema.
		/// </summary>
		/// <remarks>
		/// This schema has no restrictions.
		/// </remarks>
		Provider_Types = 4,
		/// <summary>
		/// Specifies an CATALOGS-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: CATALOG_NAME
		/// </remarks>
		Catalogs = 5,
		/// <summary>
		/// Specifies an FOREIGN_KEYS-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: PK_TABLE_CATALOG, PK_TABLE_SCHEMA, PK_TABLE_NAME, FK_TABLE_CATALOG, FK_TABLE_SCHEMA, FK_TABLE_NAME
		/// </remarks>
		Foreign_Keys = 6,
		/// <summary>
		/// Specifies an PRIMARY_KEYS-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME
		/// </remarks>
		Primary_Keys = 7,
		/// <summary>
		/// Specifies an INDEXES-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, INDEX_NAME, UNIQUE, CLUSTERED, TABLE_NAME
		/// </remarks>
		Indexes = 8,
		/// <summary>
		/// Specifies an PROCEDURES-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: CATALOG_NAME, SCHEMA_NAME, PROCEDURE_NAME, TYPE
		/// </remarks>
		Procedures = 9,
		/// <summary>
		/// Specifies an VIEWS-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME
		/// </remarks>
		Views = 10,
		/// <summary>
		/// Specifies an Column PRIVILEGES-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, GRANTOR, GRANTEE, TABLE_NAME, COLUMN_NAME
		/// </remarks>
		Column_Privileges = 11,
		/// <summary>
		/// Specifies an TABLE PRIVILEGES-like schema.
		/// </summary>
		/// <remarks>
		/// The restrictions columns for this schema are: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, GRANTOR, GRANTEE
		/// </remarks>
		Table_Privileges = 12
	}
}
