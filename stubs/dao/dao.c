/*
 * STAND-IN for the DAO database engine (not Microsoft's DAO): a native libole32.so whose
 * CoCreateInstance answers the DAO engine class ID with a small COM object over SQLite, because the
 * .mdb files here are SQLite files (see stubs/accessodbc). Mono finds it through LD_LIBRARY_PATH.
 * Vtables follow the declaration order of the project's dao interfaces: IUnknown 0-2, IDispatch 3-6,
 * then one slot per declared method. Strings are BSTRs; optional arguments are VARIANTs by value.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sqlite3.h>

typedef int32_t HRESULT;
typedef uint16_t *BSTR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint16_t vt, r1, r2, r3; union { int64_t ll; void *p; struct { void *a, *b; } rec; } v; } VARIANT;
typedef struct Obj { void **vtbl; int refs; sqlite3 *db; char *text; struct Obj *parent; } Obj;

#define S_OK 0
#define E_FAIL ((HRESULT)0x80004005)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define CLASS_E_NOTREG ((HRESULT)0x80040154)
#define VT_BSTR 8

/* the BSTR as UTF-8 (malloc'd), with '\' turned into '/' */
static char *path_of(BSTR s)
{
    uint32_t n = s ? *(uint32_t *)((char *)s - 4) / 2 : 0, i;
    char *out = malloc(n * 3 + 1), *o = out;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c == '\\') c = '/';
        if (c < 0x80) *o++ = c;
        else if (c < 0x800) { *o++ = 0xC0 | c >> 6; *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xE0 | c >> 12; *o++ = 0x80 | (c >> 6 & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    return out;
}

static BSTR bstr_of(const char *s)  /* ASCII/Latin text of a connect string */
{
    uint32_t n = strlen(s), i;
    char *p = malloc(4 + n * 2 + 2);
    BSTR b = (BSTR)(p + 4);
    *(uint32_t *)p = n * 2;
    for (i = 0; i <= n; i++) b[i] = (unsigned char)s[i];
    return b;
}

static Obj *new_obj(void **vtbl, sqlite3 *db, char *text)
{
    Obj *o = calloc(1, sizeof(Obj));
    o->vtbl = vtbl; o->refs = 1; o->db = db; o->text = text;
    return o;
}

static HRESULT QueryInterface(Obj *o, const GUID *iid, void **out)
{
    /* IUnknown, IDispatch and the DAO interfaces (…-0010-8000-00AA006D2EA4) are this object */
    static const uint8_t dao[8] = { 0x80, 0, 0, 0xAA, 0, 0x6D, 0x2E, 0xA4 }, ole[8] = { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };
    if ((iid->d2 == 0 && iid->d3 == 0x10 && !memcmp(iid->d4, dao, 8)) ||
        ((iid->d1 == 0 || iid->d1 == 0x00020400) && iid->d2 == 0 && iid->d3 == 0 && !memcmp(iid->d4, ole, 8))) {
        o->refs++;
        *out = o;
        return S_OK;
    }
    *out = NULL;
    return E_NOINTERFACE;
}
static uint32_t AddRef(Obj *o) { return ++o->refs; }
static uint32_t Release(Obj *o)
{
    if (--o->refs > 0) return o->refs;
    if (o->parent) Release(o->parent);
    else if (o->db) sqlite3_close(o->db);
    free(o->text);
    free(o);
    return 0;
}
static HRESULT NotImpl() { return E_FAIL; }

#define IUNKNOWN_IDISPATCH (void *)QueryInterface, (void *)AddRef, (void *)Release, \
    (void *)NotImpl, (void *)NotImpl, (void *)NotImpl, (void *)NotImpl

static void *database_vtbl[], *tabledefs_vtbl[], *tabledef_vtbl[];

/* _DBEngine.OpenDatabase */
static HRESULT OpenDatabase(Obj *o, BSTR name, VARIANT options, VARIANT readOnly, VARIANT connect, Obj **out)
{
    sqlite3 *db;
    char *path = path_of(name);
    int rc = sqlite3_open_v2(path, &db, SQLITE_OPEN_READWRITE, NULL);
    free(path);
    if (rc != SQLITE_OK) { sqlite3_close(db); return E_FAIL; }
    *out = new_obj(database_vtbl, db, NULL);
    return S_OK;
}

/* _DBEngine.CompactDatabase: a compacted copy of src at dst */
static HRESULT CompactDatabase(Obj *o, BSTR src, BSTR dst, VARIANT dstLocale, VARIANT options, VARIANT srcLocale)
{
    sqlite3 *db;
    sqlite3_stmt *st = NULL;
    char *from = path_of(src), *to = path_of(dst);
    int rc = sqlite3_open_v2(from, &db, SQLITE_OPEN_READONLY, NULL);
    if (rc == SQLITE_OK) rc = sqlite3_prepare_v2(db, "VACUUM INTO ?", -1, &st, NULL);
    if (rc == SQLITE_OK) {
        sqlite3_bind_text(st, 1, to, -1, SQLITE_STATIC);
        rc = sqlite3_step(st) == SQLITE_DONE ? SQLITE_OK : SQLITE_ERROR;  /* VACUUM INTO fails on an existing file */
    }
    sqlite3_finalize(st);
    sqlite3_close(db);
    free(from);
    free(to);
    return rc == SQLITE_OK ? S_OK : E_FAIL;
}

/* Database.Close and Database.TableDefs */
static HRESULT Close(Obj *o) { sqlite3_close(o->db); o->db = NULL; return S_OK; }
static HRESULT get_TableDefs(Obj *o, Obj **out)
{
    if (!o->db) return E_FAIL;
    *out = new_obj(tabledefs_vtbl, NULL, NULL);
    (*out)->parent = o;
    o->refs++;  /* the collection keeps its database */
    return S_OK;
}

/* TableDefs[name]: Connect from MSysObjects (as Access keeps linked tables), "" for a local table */
static HRESULT get_Item(Obj *o, VARIANT item, Obj **out)
{
    sqlite3_stmt *st;
    char *name, *connect = NULL;
    sqlite3 *db = o->parent->db;
    if (item.vt != VT_BSTR || !db) return E_FAIL;
    name = path_of(item.v.p);
    if (sqlite3_prepare_v2(db, "SELECT ifnull(Connect, '') FROM MSysObjects WHERE Name = ?", -1, &st, NULL) == SQLITE_OK) {
        sqlite3_bind_text(st, 1, name, -1, SQLITE_STATIC);
        if (sqlite3_step(st) == SQLITE_ROW) connect = strdup((const char *)sqlite3_column_text(st, 0));
        sqlite3_finalize(st);
    }
    if (!connect && sqlite3_prepare_v2(db, "SELECT '' FROM sqlite_master WHERE type = 'table' AND name = ? COLLATE NOCASE", -1, &st, NULL) == SQLITE_OK) {
        sqlite3_bind_text(st, 1, name, -1, SQLITE_STATIC);
        if (sqlite3_step(st) == SQLITE_ROW) connect = strdup("");
        sqlite3_finalize(st);
    }
    free(name);
    if (!connect) return E_FAIL;  /* item not found in this collection */
    *out = new_obj(tabledef_vtbl, NULL, connect);
    return S_OK;
}

/* TableDef.Connect */
static HRESULT get_Connect(Obj *o, BSTR *out) { *out = bstr_of(o->text); return S_OK; }

static void *engine_vtbl[] = { IUNKNOWN_IDISPATCH, (void *)OpenDatabase, (void *)CompactDatabase };
static void *database_vtbl[] = { IUNKNOWN_IDISPATCH, (void *)Close, (void *)get_TableDefs };
static void *tabledefs_vtbl[] = { IUNKNOWN_IDISPATCH, (void *)get_Item };
static void *tabledef_vtbl[] = { IUNKNOWN_IDISPATCH, (void *)get_Connect };

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    static const GUID engine = { 0x00000100, 0, 0x0010, { 0x80, 0, 0, 0xAA, 0, 0x6D, 0x2E, 0xA4 } };
    *out = NULL;
    if (memcmp(clsid, &engine, sizeof(GUID)) != 0) return CLASS_E_NOTREG;
    *out = new_obj(engine_vtbl, NULL, NULL);
    return S_OK;
}
