/*
 * textodbc.c - a small stand-in for the Windows ODBC "Microsoft Text Driver
 * (*.txt; *.csv)", written for this project so that it can load its device
 * table (DevDefs2.csv described by schema.ini) under Mono on Linux.
 *
 * It is a unixODBC driver that serves only the calls Mono's System.Data.Odbc
 * makes (through the unixODBC driver manager) for OdbcConnection.Open,
 * OdbcDataAdapter.Fill and OdbcConnection.Close:
 *   - the connection string's Dbq= names the folder holding the files;
 *   - the only statement accepted is  SELECT * FROM [name]  (brackets optional);
 *   - <Dbq>/schema.ini section [name] gives ColNameHeader=True/False,
 *     Format=CSVDelimited and ColN=Name Type, Type being Integer (or Long),
 *     Double or Text (or Char);
 *   - <Dbq>/<name> is read whole as CSV: comma separated, optional "quoted"
 *     fields with "" escapes, CRLF or LF line ends, blank lines skipped.
 *     An empty field is NULL; a value that does not parse as its column type
 *     makes the statement fail.
 * Errors come back as SQL_ERROR with a "[textodbc] ..." message readable
 * through SQLGetDiagRec.
 *
 * Build: cc -shared -fPIC -O2 -Wall -o libtextodbc.so textodbc.c
 */
#include <sql.h>
#include <sqlext.h>
#include <errno.h>
#include <limits.h>
#include <locale.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define MAXCOLS 256
#define TEXT_SIZE 255           /* column size reported for Text columns */

struct diag {                   /* at most one diagnostic record per handle */
    int has;
    char state[6];
    char msg[1024];
};

struct env { struct diag d; };

struct dbc {
    struct diag d;
    char dir[4096];             /* Dbq= */
};

struct col {
    char name[128];
    SQLSMALLINT type;           /* SQL_INTEGER, SQL_DOUBLE or SQL_VARCHAR */
};

struct stmt {
    struct diag d;
    struct dbc *dbc;
    char *sql;                  /* text given to SQLPrepare */
    int ncols;                  /* > 0 while a result set exists */
    struct col cols[MAXCOLS];
    char *buf;                  /* file contents; cells point into it */
    char **cells;               /* nrows * ncols, NULL = SQL NULL */
    long nrows, row;            /* row = current row, -1 before the first */
    int gd_col;                 /* SQLGetData progress on the current row */
    size_t gd_off;
    int gd_done;
};

/* ---------------------------------------------------------------- helpers */

static SQLRETURN fail(struct diag *d, const char *state, const char *fmt, ...)
{
    va_list ap;
    int n;
    d->has = 1;
    snprintf(d->state, sizeof d->state, "%s", state);
    n = snprintf(d->msg, sizeof d->msg, "[textodbc] ");
    va_start(ap, fmt);
    vsnprintf(d->msg + n, sizeof d->msg - n, fmt, ap);
    va_end(ap);
    return SQL_ERROR;
}

static SQLRETURN warn_trunc(struct diag *d)
{
    d->has = 1;
    strcpy(d->state, "01004");
    strcpy(d->msg, "[textodbc] String data, right truncated");
    return SQL_SUCCESS_WITH_INFO;
}

/* Copy a string to an ODBC output buffer (byte length; NUL terminated). */
static SQLRETURN put_str(struct diag *d, const char *s, SQLPOINTER out,
                         SQLLEN outmax, SQLSMALLINT *len)
{
    size_t n = strlen(s);
    if (len) *len = (SQLSMALLINT)n;
    if (!out || outmax <= 0)
        return SQL_SUCCESS;
    if ((size_t)outmax > n) {
        memcpy(out, s, n + 1);
        return SQL_SUCCESS;
    }
    memcpy(out, s, outmax - 1);
    ((char *)out)[outmax - 1] = '\0';
    return warn_trunc(d);
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r')) e--;
    *e = '\0';
    return s;
}

static char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *b = NULL;
    size_t n = 0, cap = 0, r;
    if (!f) return NULL;
    do {
        if (cap - n < 4096) {
            char *nb = realloc(b, cap = cap * 2 + 8192);
            if (!nb) { free(b); fclose(f); return NULL; }
            b = nb;
        }
        r = fread(b + n, 1, cap - n - 1, f);
        n += r;
    } while (r > 0);
    fclose(f);
    if (n >= 3 && !memcmp(b, "\xEF\xBB\xBF", 3))  /* UTF-8 byte order mark */
        memmove(b, b + 3, n -= 3);
    b[n] = '\0';
    if (len) *len = n;
    return b;
}

static int parse_int(const char *s, long *v)
{
    char *e;
    if (!*s || strspn(s, "+-0123456789") != strlen(s)) return 0;
    errno = 0;
    *v = strtol(s, &e, 10);
    return !*e && !errno && *v >= INT_MIN && *v <= INT_MAX;
}

/* Locale independent: the file always uses '.' as decimal point. */
static int parse_double(const char *s, double *v)
{
    char tmp[128], *e, *p;
    char dp = localeconv()->decimal_point[0];
    if (!*s || strlen(s) >= sizeof tmp || strspn(s, "+-.0123456789eE") != strlen(s))
        return 0;
    strcpy(tmp, s);
    if (dp != '.' && (p = strchr(tmp, '.')) != NULL) *p = dp;
    errno = 0;
    *v = strtod(tmp, &e);
    return e != tmp && !*e && !errno;
}

static const char *type_name(SQLSMALLINT t)
{
    return t == SQL_INTEGER ? "Integer" : t == SQL_DOUBLE ? "Double" : "Text";
}

static void close_cursor(struct stmt *s)
{
    free(s->buf);
    free(s->cells);
    s->buf = NULL;
    s->cells = NULL;
    s->ncols = 0;
    s->nrows = 0;
    s->row = -1;
}

/* ------------------------------------------------------- schema.ini, CSV */

/* Read section [table] of <dir>/schema.ini into s->cols; *header = ColNameHeader. */
static SQLRETURN read_schema(struct stmt *s, const char *table, int *header)
{
    char path[5200], *buf, *line, *next;
    int in = 0, found = 0, n = 0, i;
    SQLRETURN rc = SQL_SUCCESS;

    snprintf(path, sizeof path, "%s/schema.ini", s->dbc->dir);
    if (!(buf = read_file(path, NULL)))
        return fail(&s->d, "42S02", "cannot open %s", path);
    *header = 1;
    memset(s->cols, 0, sizeof s->cols);
    for (line = buf; line && rc == SQL_SUCCESS; line = next) {
        char *key, *val, *eq;
        if ((next = strchr(line, '\n')) != NULL) *next++ = '\0';
        line = trim(line);
        if (*line == '[') {
            char *e = strchr(line, ']');
            if (e) *e = '\0';
            in = strcasecmp(trim(line + 1), table) == 0;
            found |= in;
            continue;
        }
        if (!in || !(eq = strchr(line, '=')) || *line == ';')
            continue;
        *eq = '\0';
        key = trim(line);
        val = trim(eq + 1);
        if (!strcasecmp(key, "ColNameHeader")) {
            *header = !strcasecmp(val, "True");
        } else if (!strcasecmp(key, "Format")) {
            if (strcasecmp(val, "CSVDelimited"))
                rc = fail(&s->d, "HY000", "schema.ini [%s]: unsupported Format=%s", table, val);
        } else if (!strncasecmp(key, "Col", 3) && (i = atoi(key + 3)) > 0) {
            char *name = val, *type;
            if (i > MAXCOLS) {
                rc = fail(&s->d, "HY000", "schema.ini [%s]: too many columns", table);
                break;
            }
            if (*name == '"') {
                type = strchr(++name, '"');
                if (type) *type++ = '\0';
            } else {
                type = name + strcspn(name, " \t");
                if (*type) *type++ = '\0';
            }
            type = type ? trim(type) : "";
            type[strcspn(type, " \t")] = '\0';          /* drop "Width n" */
            snprintf(s->cols[i - 1].name, sizeof s->cols[i - 1].name, "%s", name);
            if (!strcasecmp(type, "Integer") || !strcasecmp(type, "Long"))
                s->cols[i - 1].type = SQL_INTEGER;
            else if (!strcasecmp(type, "Double"))
                s->cols[i - 1].type = SQL_DOUBLE;
            else if (!strcasecmp(type, "Text") || !strcasecmp(type, "Char"))
                s->cols[i - 1].type = SQL_VARCHAR;
            else
                rc = fail(&s->d, "HY000", "schema.ini [%s]: %s: unsupported type '%s'", table, key, type);
            if (i > n) n = i;
        }
    }
    free(buf);
    if (rc != SQL_SUCCESS)
        return rc;
    if (!found)
        return fail(&s->d, "42S02", "%s has no section [%s]", path, table);
    for (i = 0; i < n; i++)
        if (!s->cols[i].type)
            return fail(&s->d, "HY000", "schema.ini [%s]: Col%d missing", table, i + 1);
    s->ncols = n;               /* 0: take the names from the header line */
    return SQL_SUCCESS;
}

/*
 * Split one CSV record starting at *pp, in place: fields are unquoted and
 * NUL terminated inside the buffer. Returns the number of fields (up to max
 * stored in f[]), advances *pp and *line. The buffer must have a spare byte
 * after end.
 */
static int csv_record(char **pp, char *end, char **f, int max, int *quoted, long *line)
{
    char *p = *pp;
    int nf = 0;
    *quoted = 0;
    for (;;) {
        char *w = p, *start = p, d;
        size_t adv = 0;
        if (p < end && *p == '"') {
            *quoted = 1;
            for (p++; p < end; ) {
                if (*p == '"' && p + 1 < end && p[1] == '"') { *w++ = '"'; p += 2; }
                else if (*p == '"') { p++; break; }
                else { if (*p == '\n') (*line)++; *w++ = *p++; }
            }
        }
        while (p < end && *p != ',' && *p != '\n' && *p != '\r')
            *w++ = *p++;
        d = p < end ? *p : '\n';
        if (d == ',' || d == '\n') adv = p < end;
        else adv = (p + 1 < end && p[1] == '\n') ? 2 : 1;   /* CR or CRLF */
        *w = '\0';
        if (nf < max) f[nf] = start;
        nf++;
        p += adv;
        if (d != ',') break;
    }
    (*line)++;
    *pp = p;
    return nf;
}

static SQLRETURN run_select(struct stmt *s, const char *table)
{
    char path[5200], *p, *end, *f[MAXCOLS];
    size_t len;
    long cap = 0, line = 1;
    int header = 1, quoted, nf, i;
    SQLRETURN rc;

    if ((rc = read_schema(s, table, &header)) != SQL_SUCCESS)
        return rc;
    snprintf(path, sizeof path, "%s/%s", s->dbc->dir, table);
    if (!(s->buf = read_file(path, &len))) {
        s->ncols = 0;
        return fail(&s->d, "42S02", "cannot open %s", path);
    }
    p = s->buf;
    end = s->buf + len;
    while (p < end) {
        long recline = line;
        nf = csv_record(&p, end, f, MAXCOLS, &quoted, &line);
        if (nf == 1 && !quoted && !f[0][strspn(f[0], " \t")])
            continue;                                   /* blank line */
        if (header) {
            header = 0;
            if (s->ncols == 0) {                        /* no ColN: header names, Text */
                s->ncols = nf < MAXCOLS ? nf : MAXCOLS;
                for (i = 0; i < s->ncols; i++) {
                    snprintf(s->cols[i].name, sizeof s->cols[i].name, "%s", trim(f[i]));
                    s->cols[i].type = SQL_VARCHAR;
                }
            }
            continue;
        }
        if (s->ncols == 0) {
            close_cursor(s);
            return fail(&s->d, "HY000", "schema.ini [%s] defines no columns", table);
        }
        if (s->nrows == cap) {
            char **nc = realloc(s->cells, (cap = cap * 2 + 64) * s->ncols * sizeof *nc);
            if (!nc) { close_cursor(s); return fail(&s->d, "HY001", "out of memory"); }
            s->cells = nc;
        }
        for (i = 0; i < s->ncols; i++) {
            char *v = i < nf ? f[i] : NULL;
            long l;
            double dv;
            if (v && s->cols[i].type != SQL_VARCHAR) v = trim(v);
            if (v && !*v) v = NULL;                     /* empty field = NULL */
            if (v && ((s->cols[i].type == SQL_INTEGER && !parse_int(v, &l)) ||
                      (s->cols[i].type == SQL_DOUBLE && !parse_double(v, &dv)))) {
                fail(&s->d, "22018", "%s line %ld, column %s: '%s' is not a valid %s",
                     path, recline, s->cols[i].name, v, type_name(s->cols[i].type));
                close_cursor(s);
                return SQL_ERROR;
            }
            s->cells[s->nrows * s->ncols + i] = v;
        }
        s->nrows++;
    }
    if (s->ncols == 0) {
        close_cursor(s);
        return fail(&s->d, "HY000", "schema.ini [%s] defines no columns", table);
    }
    s->row = -1;
    return SQL_SUCCESS;
}

/* Accept "SELECT * FROM [name]" (or without brackets) and nothing else. */
static SQLRETURN execute(struct stmt *s, const char *sql)
{
    char table[1024];
    const char *p = sql, *e;
    size_t n;

    close_cursor(s);
#define SKIP_WS() while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n') p++
#define WORD(w) (strncasecmp(p, w, strlen(w)) == 0 && (p += strlen(w), 1))
    SKIP_WS();
    if (!WORD("SELECT")) goto bad;
    SKIP_WS();
    if (*p++ != '*') goto bad;
    SKIP_WS();
    if (!WORD("FROM") || !strchr(" \t\r\n[", *p)) goto bad;
    SKIP_WS();
    if (*p == '[') {
        if (!(e = strchr(++p, ']'))) goto bad;
    } else {
        e = p + strcspn(p, " \t\r\n");
    }
    n = e - p;
    if (n == 0 || n >= sizeof table || memchr(p, '/', n)) goto bad;
    memcpy(table, p, n);
    table[n] = '\0';
    p = e + (*e == ']');
    SKIP_WS();
    if (*p) goto bad;
    return run_select(s, table);
bad:
    return fail(&s->d, "42000", "only SELECT * FROM [file] is supported, not: %s", sql);
}

/* --------------------------------------------------------- handles, attrs */

SQLRETURN SQL_API SQLAllocHandle(SQLSMALLINT type, SQLHANDLE in, SQLHANDLE *out)
{
    void *h = NULL;
    if (type == SQL_HANDLE_ENV) {
        h = calloc(1, sizeof(struct env));
    } else if (type == SQL_HANDLE_DBC) {
        h = calloc(1, sizeof(struct dbc));
    } else if (type == SQL_HANDLE_STMT) {
        struct stmt *s = calloc(1, sizeof *s);
        if (s) { s->dbc = in; s->row = -1; }
        h = s;
    } else {
        return SQL_ERROR;
    }
    *out = h;
    return h ? SQL_SUCCESS : SQL_ERROR;
}

/*
 * Note: the driver never calls its own exported SQL* functions, since the
 * driver manager's functions of the same names would be called instead.
 */
static void free_stmt(struct stmt *s)
{
    close_cursor(s);
    free(s->sql);
    free(s);
}

SQLRETURN SQL_API SQLFreeHandle(SQLSMALLINT type, SQLHANDLE h)
{
    if (type == SQL_HANDLE_STMT)
        free_stmt(h);
    else
        free(h);
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFreeStmt(SQLHSTMT h, SQLUSMALLINT option)
{
    if (option == SQL_DROP) {
        free_stmt(h);
        return SQL_SUCCESS;
    }
    if (option == SQL_CLOSE)
        close_cursor(h);
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLCloseCursor(SQLHSTMT h)
{
    close_cursor(h);
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetEnvAttr(SQLHENV h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER len)
{
    return SQL_SUCCESS;         /* ODBC version etc.: nothing depends on it */
}

SQLRETURN SQL_API SQLSetConnectAttr(SQLHDBC h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER len)
{
    return SQL_SUCCESS;         /* timeouts, autocommit: nothing to do */
}

SQLRETURN SQL_API SQLGetConnectAttr(SQLHDBC h, SQLINTEGER attr, SQLPOINTER v,
                                    SQLINTEGER max, SQLINTEGER *len)
{
    struct dbc *c = h;
    SQLUINTEGER val;
    c->d.has = 0;
    switch (attr) {
    case SQL_ATTR_CONNECTION_DEAD: val = SQL_CD_FALSE; break;
    case SQL_ATTR_AUTOCOMMIT:      val = SQL_AUTOCOMMIT_ON; break;
    default: return fail(&c->d, "HY092", "connection attribute %d not supported", (int)attr);
    }
    if (v) *(SQLUINTEGER *)v = val;
    if (len) *len = sizeof val;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetStmtAttr(SQLHSTMT h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER len)
{
    return SQL_SUCCESS;         /* query timeout etc.: ignored */
}

SQLRETURN SQL_API SQLGetInfo(SQLHDBC h, SQLUSMALLINT type, SQLPOINTER v,
                             SQLSMALLINT max, SQLSMALLINT *len)
{
    struct dbc *c = h;
    const char *str = NULL;
    c->d.has = 0;
    switch (type) {
    case SQL_DRIVER_ODBC_VER:       str = "03.00"; break;
    case SQL_DRIVER_NAME:           str = "libtextodbc.so"; break;
    case SQL_DRIVER_VER:            str = "01.00.0000"; break;
    case SQL_DBMS_NAME:             str = "TEXT"; break;
    case SQL_DBMS_VER:              str = "01.00.0000"; break;
    default:
        return fail(&c->d, "HY096", "SQLGetInfo type %d not supported", (int)type);
    }
    return put_str(&c->d, str, v, max, len);
}

/* -------------------------------------------------------------- connect */

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC h, SQLHWND wnd, SQLCHAR *in, SQLSMALLINT inlen,
                                   SQLCHAR *out, SQLSMALLINT outmax, SQLSMALLINT *outlen,
                                   SQLUSMALLINT completion)
{
    struct dbc *c = h;
    size_t n = inlen == SQL_NTS ? strlen((char *)in) : (size_t)inlen;
    char *cs = malloc(n + 1), *p, *dbq = NULL;
    struct stat st;
    SQLRETURN rc = SQL_SUCCESS;

    c->d.has = 0;
    if (!cs) return fail(&c->d, "HY001", "out of memory");
    memcpy(cs, in, n);
    cs[n] = '\0';
    if (out) rc = put_str(&c->d, cs, out, outmax, outlen);
    else if (outlen) *outlen = (SQLSMALLINT)n;
    for (p = cs; *p; ) {                        /* key=value;key={value};... */
        char *key = p, *val, *e;
        p += strcspn(p, "=;");
        if (*p != '=') { if (*p) p++; continue; }
        *p++ = '\0';
        if (*p == '{' && (e = strchr(p + 1, '}')) != NULL) {
            val = p + 1;
            *e = '\0';
            p = e + 1;
            p += strcspn(p, ";");
        } else {
            val = p;
            p += strcspn(p, ";");
        }
        if (*p) *p++ = '\0';
        if (!strcasecmp(trim(key), "Dbq")) dbq = trim(val);
    }
    if (!dbq || !*dbq)
        rc = fail(&c->d, "08001", "connection string has no Dbq= folder");
    else if (stat(dbq, &st) != 0 || !S_ISDIR(st.st_mode))
        rc = fail(&c->d, "08001", "Dbq folder %s does not exist", dbq);
    else
        snprintf(c->dir, sizeof c->dir, "%s", dbq);
    free(cs);
    return rc;
}

SQLRETURN SQL_API SQLDisconnect(SQLHDBC h)
{
    return SQL_SUCCESS;
}

/* ------------------------------------------------------------ statements */

static SQLRETURN prepare(struct stmt *s, SQLCHAR *sql, SQLINTEGER len)
{
    size_t n = len == SQL_NTS ? strlen((char *)sql) : (size_t)len;
    s->d.has = 0;
    free(s->sql);
    if (!(s->sql = malloc(n + 1)))
        return fail(&s->d, "HY001", "out of memory");
    memcpy(s->sql, sql, n);
    s->sql[n] = '\0';
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLPrepare(SQLHSTMT h, SQLCHAR *sql, SQLINTEGER len)
{
    return prepare(h, sql, len);
}

SQLRETURN SQL_API SQLExecute(SQLHSTMT h)
{
    struct stmt *s = h;
    s->d.has = 0;
    if (!s->sql) return fail(&s->d, "HY010", "no statement prepared");
    return execute(s, s->sql);
}

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT h, SQLCHAR *sql, SQLINTEGER len)
{
    struct stmt *s = h;
    SQLRETURN rc = prepare(s, sql, len);
    return rc == SQL_SUCCESS ? execute(s, s->sql) : rc;
}

SQLRETURN SQL_API SQLNumResultCols(SQLHSTMT h, SQLSMALLINT *n)
{
    struct stmt *s = h;
    s->d.has = 0;
    *n = (SQLSMALLINT)s->ncols;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLRowCount(SQLHSTMT h, SQLLEN *n)
{
    *n = -1;                    /* a SELECT affects no rows */
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLMoreResults(SQLHSTMT h)
{
    return SQL_NO_DATA;
}

static struct col *get_col(struct stmt *s, SQLUSMALLINT n)
{
    s->d.has = 0;
    if (n < 1 || n > s->ncols) {
        fail(&s->d, "07009", "invalid column number %d", (int)n);
        return NULL;
    }
    return &s->cols[n - 1];
}

static SQLULEN col_size(const struct col *c)
{
    return c->type == SQL_INTEGER ? 10 : c->type == SQL_DOUBLE ? 15 : TEXT_SIZE;
}

SQLRETURN SQL_API SQLDescribeCol(SQLHSTMT h, SQLUSMALLINT n, SQLCHAR *name, SQLSMALLINT max,
                                 SQLSMALLINT *namelen, SQLSMALLINT *type, SQLULEN *size,
                                 SQLSMALLINT *digits, SQLSMALLINT *nullable)
{
    struct stmt *s = h;
    struct col *c = get_col(s, n);
    if (!c) return SQL_ERROR;
    if (type) *type = c->type;
    if (size) *size = col_size(c);
    if (digits) *digits = 0;
    if (nullable) *nullable = SQL_NULLABLE;
    return put_str(&s->d, c->name, name, max, namelen);
}

SQLRETURN SQL_API SQLColAttribute(SQLHSTMT h, SQLUSMALLINT n, SQLUSMALLINT field,
                                  SQLPOINTER str, SQLSMALLINT max, SQLSMALLINT *len,
                                  SQLLEN *num)
{
    struct stmt *s = h;
    struct col *c = get_col(s, n);
    SQLLEN v = 0;
    if (!c) return SQL_ERROR;
    switch (field) {
    case SQL_DESC_NAME: case SQL_DESC_LABEL: case SQL_DESC_BASE_COLUMN_NAME:
        return put_str(&s->d, c->name, str, max, len);
    case SQL_DESC_TYPE_NAME:
        return put_str(&s->d, c->type == SQL_INTEGER ? "INTEGER" :
                       c->type == SQL_DOUBLE ? "DOUBLE" : "VARCHAR", str, max, len);
    case SQL_DESC_TABLE_NAME: case SQL_DESC_BASE_TABLE_NAME: case SQL_DESC_SCHEMA_NAME:
    case SQL_DESC_CATALOG_NAME: case SQL_DESC_LITERAL_PREFIX: case SQL_DESC_LITERAL_SUFFIX:
    case SQL_DESC_LOCAL_TYPE_NAME:
        return put_str(&s->d, "", str, max, len);
    case SQL_DESC_COUNT:          v = s->ncols; break;
    case SQL_DESC_TYPE: case SQL_DESC_CONCISE_TYPE: v = c->type; break;
    case SQL_DESC_LENGTH: case SQL_DESC_PRECISION: case SQL_COLUMN_LENGTH:
    case SQL_COLUMN_PRECISION:    v = col_size(c); break;
    case SQL_DESC_OCTET_LENGTH:   v = c->type == SQL_INTEGER ? 4 : c->type == SQL_DOUBLE ? 8 : TEXT_SIZE; break;
    case SQL_DESC_DISPLAY_SIZE:   v = c->type == SQL_DOUBLE ? 24 : (SQLLEN)col_size(c) + (c->type == SQL_INTEGER); break;
    case SQL_DESC_SCALE: case SQL_COLUMN_SCALE: v = 0; break;
    case SQL_DESC_NULLABLE:       v = SQL_NULLABLE; break;
    case SQL_DESC_UNSIGNED:       v = c->type == SQL_VARCHAR; break;
    case SQL_DESC_SEARCHABLE:     v = SQL_PRED_SEARCHABLE; break;
    case SQL_DESC_UPDATABLE:      v = SQL_ATTR_READONLY; break;
    case SQL_DESC_CASE_SENSITIVE: v = c->type == SQL_VARCHAR; break;
    case SQL_DESC_AUTO_UNIQUE_VALUE: case SQL_DESC_FIXED_PREC_SCALE: case SQL_DESC_UNNAMED:
        v = 0; break;
    case SQL_DESC_NUM_PREC_RADIX: v = c->type == SQL_INTEGER ? 10 : c->type == SQL_DOUBLE ? 2 : 0; break;
    default:
        return fail(&s->d, "HY091", "SQLColAttribute field %d not supported", (int)field);
    }
    if (num) *num = v;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFetch(SQLHSTMT h)
{
    struct stmt *s = h;
    s->d.has = 0;
    if (s->ncols == 0) return fail(&s->d, "24000", "no result set");
    s->gd_col = 0;
    if (s->row + 1 >= s->nrows) {
        s->row = s->nrows;
        return SQL_NO_DATA;
    }
    s->row++;
    return SQL_SUCCESS;
}

/* Return variable length data, in pieces over several calls if the buffer is short. */
static SQLRETURN put_var(struct stmt *s, const void *src, size_t len, size_t term,
                         SQLPOINTER buf, SQLLEN max, SQLLEN *ind)
{
    size_t rest, n;
    if (s->gd_done) return SQL_NO_DATA;
    rest = len - s->gd_off;
    if (ind) *ind = (SQLLEN)rest;
    if (!buf || max < (SQLLEN)term || (max == 0 && rest > 0))
        return warn_trunc(&s->d);
    n = (size_t)max - term;
    if (term > 1) n -= n % term;                /* whole wide characters */
    if (n > rest) n = rest;
    memcpy(buf, (const char *)src + s->gd_off, n);
    memset((char *)buf + n, 0, term);
    s->gd_off += n;
    if (n < rest) return warn_trunc(&s->d);
    s->gd_done = 1;
    return SQL_SUCCESS;
}

/* UTF-8 to UTF-16 (SQLWCHAR); a byte that is not valid UTF-8 is taken as Latin-1. */
static size_t to_wide(const unsigned char *u, SQLWCHAR *w)
{
    size_t n = 0;
    while (*u) {
        unsigned long cp = *u;
        int k = cp >= 0xF0 && cp < 0xF5 ? 3 : cp >= 0xE0 ? (cp < 0xF0 ? 2 : 0) : cp >= 0xC2 ? 1 : 0, i;
        for (i = 1; i <= k; i++)
            if ((u[i] & 0xC0) != 0x80) { k = 0; break; }
        if (k) {
            cp &= 0x3F >> k;
            for (i = 1; i <= k; i++) cp = cp << 6 | (u[i] & 0x3F);
        }
        u += k + 1;
        if (cp >= 0x10000) {
            cp -= 0x10000;
            w[n++] = (SQLWCHAR)(0xD800 + (cp >> 10));
            cp = 0xDC00 + (cp & 0x3FF);
        }
        w[n++] = (SQLWCHAR)cp;
    }
    return n;
}

SQLRETURN SQL_API SQLGetData(SQLHSTMT h, SQLUSMALLINT n, SQLSMALLINT ctype,
                             SQLPOINTER buf, SQLLEN max, SQLLEN *ind)
{
    struct stmt *s = h;
    struct col *c = get_col(s, n);
    const char *v;
    long l;
    double d;
    if (!c) return SQL_ERROR;
    if (s->row < 0 || s->row >= s->nrows)
        return fail(&s->d, "24000", "no current row");
    if (s->gd_col != n) {
        s->gd_col = n;
        s->gd_off = 0;
        s->gd_done = 0;
    }
    v = s->cells[s->row * s->ncols + n - 1];
    if (!v) {
        if (!ind) return fail(&s->d, "22002", "NULL value in column %s but no indicator", c->name);
        *ind = SQL_NULL_DATA;
        return SQL_SUCCESS;
    }
    if (ctype == SQL_C_DEFAULT)
        ctype = c->type == SQL_INTEGER ? SQL_C_SLONG : c->type == SQL_DOUBLE ? SQL_C_DOUBLE : SQL_C_CHAR;
    switch (ctype) {
    case SQL_C_CHAR:
        return put_var(s, v, strlen(v), 1, buf, max, ind);
    case SQL_C_BINARY:
        return put_var(s, v, strlen(v), 0, buf, max, ind);
    case SQL_C_WCHAR: {
        SQLWCHAR *w = malloc((strlen(v) + 1) * sizeof *w);
        SQLRETURN rc;
        if (!w) return fail(&s->d, "HY001", "out of memory");
        rc = put_var(s, w, to_wide((const unsigned char *)v, w) * sizeof *w, sizeof *w, buf, max, ind);
        free(w);
        return rc;
    }
    case SQL_C_SLONG: case SQL_C_LONG:
        if (!parse_int(v, &l))
            return fail(&s->d, "22018", "column %s: '%s' is not an Integer", c->name, v);
        *(SQLINTEGER *)buf = (SQLINTEGER)l;
        if (ind) *ind = sizeof(SQLINTEGER);
        return SQL_SUCCESS;
    case SQL_C_DOUBLE:
        if (!parse_double(v, &d))
            return fail(&s->d, "22018", "column %s: '%s' is not a Double", c->name, v);
        *(SQLDOUBLE *)buf = d;
        if (ind) *ind = sizeof(SQLDOUBLE);
        return SQL_SUCCESS;
    default:
        return fail(&s->d, "HYC00", "SQLGetData C type %d not supported", (int)ctype);
    }
}

/* ---------------------------------------------------------- diagnostics */

static struct diag *diag_of(SQLSMALLINT type, SQLHANDLE h)
{
    if (!h) return NULL;
    if (type == SQL_HANDLE_ENV) return &((struct env *)h)->d;
    if (type == SQL_HANDLE_DBC) return &((struct dbc *)h)->d;
    if (type == SQL_HANDLE_STMT) return &((struct stmt *)h)->d;
    return NULL;
}

SQLRETURN SQL_API SQLGetDiagRec(SQLSMALLINT type, SQLHANDLE h, SQLSMALLINT rec,
                                SQLCHAR *state, SQLINTEGER *native, SQLCHAR *msg,
                                SQLSMALLINT max, SQLSMALLINT *len)
{
    struct diag *d = diag_of(type, h), tmp;
    if (!d || !d->has || rec != 1)
        return SQL_NO_DATA;
    if (state) memcpy(state, d->state, 6);
    if (native) *native = 0;
    tmp = *d;                   /* put_str may overwrite d with a 01004 */
    return put_str(&tmp, d->msg, msg, max, len);
}

/* The driver manager only uses the driver's SQLGetDiagRec if this exists too. */
SQLRETURN SQL_API SQLGetDiagField(SQLSMALLINT type, SQLHANDLE h, SQLSMALLINT rec,
                                  SQLSMALLINT field, SQLPOINTER v, SQLSMALLINT max,
                                  SQLSMALLINT *len)
{
    struct diag *d = diag_of(type, h), tmp;
    if (!d || !v) return SQL_ERROR;
    if (rec == 0 && field == SQL_DIAG_NUMBER) {
        *(SQLINTEGER *)v = d->has;
        return SQL_SUCCESS;
    }
    if (!d->has || rec != 1) return SQL_NO_DATA;
    tmp = *d;
    if (field == SQL_DIAG_SQLSTATE) return put_str(&tmp, d->state, v, max, len);
    if (field == SQL_DIAG_MESSAGE_TEXT) return put_str(&tmp, d->msg, v, max, len);
    if (field == SQL_DIAG_NATIVE) { *(SQLINTEGER *)v = 0; return SQL_SUCCESS; }
    return SQL_ERROR;
}
