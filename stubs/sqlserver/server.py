#!/usr/bin/env python3
"""SQL Server stand-in: stands in for Microsoft SQL Server, which the product reaches through
System.Data.SqlClient and EF6 and which no package serves on these machines.

A TDS 7.4 server on 127.0.0.1 (Python 3, standard library only) that Mono's SqlClient logs in to:
pre-login answered with encryption not supported, any user and password accepted. Each database name
maps to one SQLite database, created at first login from db/<Name>/*.sql (name order, batches split on
GO lines, run through the same rewrite as the clients' SQL); a name without a folder answers error 4060.
"master" always exists. In memory unless --data-dir keeps <Name>.sqlite files there.

    python3 stubs/sqlserver/server.py --port 14330 [--db-root DIR[:DIR...]] [--data-dir DIR] [--check]

prints "READY <port>" once listening. --check loads every db/ folder, prints the errors and exits.
With SQLSTANDIN_LOG=<file> in the environment, every batch and error is appended to that file.

Served: SQL batches, RPC sp_executesql with typed parameters (OUTPUT ones answered with their values), transaction-manager requests (begin,
commit, rollback, save) and BEGIN TRAN/COMMIT/ROLLBACK in batches, result sets typed from the declared
column types (int, bigint, smallint, tinyint, bit, decimal, numeric, money, float, real, char, varchar,
nchar, nvarchar, text, ntext, datetime, smalldatetime, date, uniqueidentifier, varbinary, image), row
counts, and errors as SQL errors (number, state, class, message). A timestamp/rowversion column gets a new
8-byte value on each insert and update of its row (returned as binary(8)). A procedure created in db/
(CREATE PROC[EDURE]: parameters with defaults and OUTPUT, a body of the statements below, RETURN n) runs
by EXEC in a batch or sp_executesql and by an RPC call (result sets, return status, OUTPUT values);
any other procedure answers 2812. Procedures and functions created from db/ are listed by sysobjects,
sys.objects and sys.procedures (type 'P' / 'FN') and found by object_id(). A construct it does not handle answers error 50000
"SQL Server stand-in does not handle: ...".

T-SQL rewrite: [names], N'..', dbo./db.dbo. prefixes, sys.x and INFORMATION_SCHEMA.x views, TOP n,
OFFSET/FETCH, WITH (NOLOCK) hints, ISNULL, GETDATE, LEN, CHARINDEX, LEFT/RIGHT, CONVERT/CAST (with
date styles), DATEADD/DATEDIFF/DATEPART/DATENAME, YEAR/MONTH/DAY, NEWID, SCOPE_IDENTITY/@@IDENTITY,
@@ROWCOUNT, string + concatenation (an operand that is a literal, a char column, a char parameter or
a string function), INSERT/DELETE without INTO/FROM, several statements per batch, SET options
(ignored), DECLARE/SET/SELECT @variables (a numeric one takes its declared type), IF [NOT] EXISTS/ELSE,
WHILE with BREAK/CONTINUE, BEGIN..END, RAISERROR, SELECT INTO,
'SELECT alias = expr', 'a JOIN b JOIN c ON .. ON ..', 'UNION (SELECT ..)',
CREATE TABLE (IDENTITY, defaults, constraints; char columns compare as CI_AS does: case and trailing
blanks ignored), CREATE INDEX, TRUNCATE, DELETE TOP (n).
Table variables (DECLARE @t TABLE (...), kept as temporary tables for the batch) and INSERT ... OUTPUT
inserted.col [INTO @t] (EF6's insert of a non-int identity key).
Not handled (answer 50000): MERGE, TRY/CATCH, EXEC of a string, FOR XML other than a PATH('') list,
APPLY, PIVOT; a function not created in db/ answers 195. CREATE FUNCTION makes a scalar function
(parameters, RETURNS, a body of DECLARE/SET/SELECT @v/IF/WHILE/BEGIN..END/RETURN expr), run in a session
of its own at each call; its result takes the RETURNS type. Values are stored as SQLite stores them (datetimes as ISO text:
a string put in or compared with a datetime column is converted as SQL Server does with us_english, e.g.
'12/13/2026 10:05:00 AM', '2026/12/13 10:05', '20261213'). A name, @variable or (call) compared with a
numeric string literal that holds a number is compared as a number.
One SQLite connection and one lock per database; a request waits (3 s at most) while another connection
has a transaction open.
"""
import argparse, datetime as dt, decimal, os, re, socket, sqlite3, struct, sys, threading, time, traceback, uuid

D = decimal.Decimal

class SqlError(Exception):
    def __init__(self, num, msg, cls=16, state=1):
        super().__init__(msg)
        self.num, self.msg, self.cls, self.state = num, msg, cls, state

def unsupported(what):
    return SqlError(50000, "SQL Server stand-in does not handle: %s" % what)

def log(line):
    """With SQLSTANDIN_LOG=<file> set, every batch and error is appended to that file."""
    if os.environ.get('SQLSTANDIN_LOG'):
        with open(os.environ['SQLSTANDIN_LOG'], 'a', encoding='utf-8') as f: f.write(line + '\n')

def internal(e):
    traceback.print_exc()
    return SqlError(50000, 'SQL Server stand-in failed on this statement: %r' % e)

class Return(Exception):
    pass

class Break(Exception):
    pass

class Continue(Exception):
    pass

CREATE_RE = re.compile(r'CREATE\s+(FUNCTION|PROC|PROCEDURE)\b', re.I)

def func_match(sql):
    """A batch that is CREATE FUNCTION / PROC[EDURE] after blanks and comments (no regex over them: a long batch
    that is not one made the former pattern backtrack for minutes)."""
    i, n = 0, len(sql)
    while i < n:
        if sql[i].isspace(): i += 1
        elif sql.startswith('--', i):
            k = sql.find('\n', i)
            i = n if k < 0 else k + 1
        elif sql.startswith('/*', i):
            k = sql.find('*/', i + 2)
            i = n if k < 0 else k + 2
        else: break
    return CREATE_RE.match(sql, i)

# ------------------------------------------------------------------------------------------ values

DT_RE = re.compile(r"^\s*(\d{4})[-/.]?(\d{1,2})[-/.]?(\d{1,2})(?:[ T]+(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:[.:](\d{1,7}))?)?\s*([AaPp][Mm])?)?\s*$")
TM_RE = re.compile(r"^\s*(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.(\d{1,7}))?)?\s*$")
NUM_RE = re.compile(r"^\s*-?(?:\d+\.?\d*|\.\d+)\s*$")
MDY_RE = re.compile(r"^\s*(\d{1,2})([-/.])(\d{1,2})\2(\d{4})(\s.*)?$", re.S)     # us_english: M/d/yyyy [time]
DT0 = dt.datetime(1900, 1, 1)

def parse_dt(v):
    if isinstance(v, dt.datetime): return v
    if isinstance(v, (int, float)): return DT0 + dt.timedelta(days=v)
    s = v.decode() if isinstance(v, bytes) else str(v)
    if not s.strip(): return DT0
    m = MDY_RE.match(s)
    if m: s = '%s-%s-%s%s' % (m[4], m[1], m[3], m[5] or '')
    m = DT_RE.match(s)
    if m:
        y, mo, d, h, mi, se, fr, ap = m.groups()
        h = int(h or 0)
        if ap and ap.upper() == 'PM' and h < 12: h += 12
        if ap and ap.upper() == 'AM' and h == 12: h = 0
        return dt.datetime(int(y), int(mo), int(d), h, int(mi or 0), int(se or 0), int((fr or '0').ljust(6, '0')[:6]))
    m = TM_RE.match(s)
    if m: return dt.datetime(1900, 1, 1, int(m[1]), int(m[2]), int(m[3] or 0), int((m[4] or '0').ljust(6, '0')[:6]))
    raise SqlError(241, "Conversion failed when converting date and/or time from character string.")

def fmt_dt(d):
    s = d.strftime('%Y-%m-%d %H:%M:%S')
    return s + '.%03d' % (d.microsecond // 1000) if d.microsecond // 1000 else s

def dt_norm(v, ty='datetime'):
    """A string put in or compared with a datetime column -> the stored form (SQL Server converts it)."""
    try: return f_convert(ty, v) if isinstance(v, str) else v
    except (SqlError, ValueError): return v

def now():
    d = dt.datetime.now()
    return d.replace(microsecond=d.microsecond // 1000 * 1000)

def to_sqlite(v):
    if isinstance(v, bool): return int(v)
    if isinstance(v, dt.datetime): return fmt_dt(v)
    if isinstance(v, (dt.date, dt.time)): return v.isoformat()
    if isinstance(v, D): return int(v) if v == v.to_integral_value() else float(v)
    if isinstance(v, uuid.UUID): return str(v).upper()
    return v

INTS = {'tinyint': 1, 'smallint': 2, 'int': 4, 'integer': 4, 'bigint': 8}
STRS = {'char', 'varchar', 'nchar', 'nvarchar', 'text', 'ntext', 'sysname', 'xml'}
DECS = {'decimal', 'numeric', 'money', 'smallmoney', 'float', 'real', 'double'}
DATES = {'datetime', 'smalldatetime', 'date', 'datetime2', 'time', 'datetimeoffset'}
BINS = {'varbinary', 'binary', 'image', 'timestamp', 'rowversion'}
PARTS = {'year': 'y', 'yy': 'y', 'yyyy': 'y', 'quarter': 'q', 'qq': 'q', 'q': 'q', 'month': 'm', 'mm': 'm',
         'm': 'm', 'dayofyear': 'dy', 'dy': 'dy', 'y': 'dy', 'day': 'd', 'dd': 'd', 'd': 'd', 'week': 'wk',
         'wk': 'wk', 'ww': 'wk', 'weekday': 'dw', 'dw': 'dw', 'w': 'dw', 'hour': 'h', 'hh': 'h',
         'minute': 'mi', 'mi': 'mi', 'n': 'mi', 'second': 's', 'ss': 's', 's': 's', 'millisecond': 'ms', 'ms': 'ms'}
STYLES = {20: '%Y-%m-%d %H:%M:%S', 120: '%Y-%m-%d %H:%M:%S', 23: '%Y-%m-%d', 112: '%Y%m%d', 12: '%y%m%d',
          111: '%Y/%m/%d', 11: '%y/%m/%d', 102: '%Y.%m.%d', 101: '%m/%d/%Y', 103: '%d/%m/%Y', 8: '%H:%M:%S',
          108: '%H:%M:%S', 24: '%H:%M:%S', 126: '%Y-%m-%dT%H:%M:%S', 0: '%b %d %Y %I:%M%p', 100: '%b %d %Y %I:%M%p'}

def split_type(ty):
    m = re.match(r"\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?", ty)
    base = m[1].lower()
    a = m[2].lower() if m[2] else None
    return base, (int(a) if a and a.isdigit() else a), (int(m[3]) if m[3] else None)

def f_convert(ty, v, style=None):
    if v is None: return None
    base, n, s = split_type(ty)
    if base in INTS:
        if isinstance(v, str): v = v.strip()
        try: return int(v)
        except ValueError: return int(float(v))
    if base == 'bit': return 0 if str(v).strip().lower() in ('0', '0.0', 'false') else 1
    if base in DECS:
        if base in ('float', 'real'): return float(v)
        d = D(str(v).strip())
        d = d.quantize(D(1).scaleb(-(s or (4 if 'money' in base else 0))), decimal.ROUND_HALF_UP)
        return to_sqlite(d)
    if base in STRS:
        if style is not None and isinstance(v, str) and DT_RE.match(v):
            d = parse_dt(v)
            st = int(style)
            r = d.strftime(STYLES.get(st, STYLES[120]))
            if st in (21, 121, 25, 126):
                r = d.strftime('%Y-%m-%d %H:%M:%S.') + '%03d' % (d.microsecond // 1000) if st != 126 else r
            elif st == 114: r = d.strftime('%H:%M:%S:') + '%03d' % (d.microsecond // 1000)
        elif isinstance(v, float): r = format(v, '.15g')
        elif isinstance(v, bytes): r = v.decode('utf-8', 'replace')
        else: r = str(v)
        ln = n if isinstance(n, int) else (None if n == 'max' else 30)
        return r[:ln] if ln else r
    if base in DATES:
        d = parse_dt(v)
        return d.date().isoformat() if base == 'date' else d.strftime('%H:%M:%S') if base == 'time' else fmt_dt(d)
    if base == 'uniqueidentifier': return str(uuid.UUID(str(v).strip())).upper()
    if base in BINS: return v if isinstance(v, bytes) else str(v).encode('utf-8')
    raise unsupported('type ' + ty)

def add_months(d, n):
    y, m = divmod(d.month - 1 + n, 12)
    y += d.year
    m += 1
    last = (dt.date(y + (m == 12), m % 12 + 1, 1) - dt.timedelta(days=1)).day
    return d.replace(year=y, month=m, day=min(d.day, last))

def f_dateadd(part, n, v):
    if v is None or n is None: return None
    p, d, n = PARTS.get(part.lower()), parse_dt(v), int(float(n))
    if p in ('y', 'q', 'm'): return fmt_dt(add_months(d, n * {'y': 12, 'q': 3, 'm': 1}[p]))
    unit = {'d': 86400, 'dy': 86400, 'dw': 86400, 'wk': 604800, 'h': 3600, 'mi': 60, 's': 1, 'ms': 0.001}.get(p)
    if unit is None: raise unsupported('DATEADD part ' + part)
    return fmt_dt(d + dt.timedelta(seconds=n * unit))

def f_datediff(part, a, b):
    if a is None or b is None: return None
    p, a, b = PARTS.get(part.lower()), parse_dt(a), parse_dt(b)
    if p == 'y': return b.year - a.year
    if p == 'q': return (b.year * 4 + (b.month - 1) // 3) - (a.year * 4 + (a.month - 1) // 3)
    if p == 'm': return (b.year * 12 + b.month) - (a.year * 12 + a.month)
    if p in ('d', 'dy', 'dw'): return (b.date() - a.date()).days
    if p == 'wk': return b.toordinal() // 7 - a.toordinal() // 7
    sa, sb = (a - DT0).total_seconds(), (b - DT0).total_seconds()
    if p == 'ms': return int(round((sb - sa) * 1000))
    u = {'h': 3600, 'mi': 60, 's': 1}.get(p)
    if u is None: raise unsupported('DATEDIFF part ' + part)
    return int(sb // u - sa // u)

def f_datepart(part, v):
    if v is None: return None
    p, d = PARTS.get(part.lower()), parse_dt(v)
    j1 = dt.date(d.year, 1, 1)
    r = {'y': d.year, 'q': (d.month - 1) // 3 + 1, 'm': d.month, 'dy': d.timetuple().tm_yday, 'd': d.day,
         'wk': ((d.date() - j1).days + j1.isoweekday() % 7) // 7 + 1, 'dw': d.isoweekday() % 7 + 1,
         'h': d.hour, 'mi': d.minute, 's': d.second, 'ms': d.microsecond // 1000}.get(p)
    if r is None: raise unsupported('DATEPART part ' + part)
    return r

def f_datename(part, v):
    if v is None: return None
    p = PARTS.get(part.lower())
    if p == 'm': return parse_dt(v).strftime('%B')
    if p == 'dw': return parse_dt(v).strftime('%A')
    return str(f_datepart(part, v))

def f_charindex(sub, s, start=1):
    if sub is None or s is None: return None
    return str(s).lower().find(str(sub).lower(), max(int(start or 1), 1) - 1) + 1

def f_isnumeric(v):
    try:
        float(str(v).strip())
        return 1
    except (ValueError, TypeError): return 0

def nn(f):
    return lambda *a: None if any(x is None for x in a) else f(*a)

def register_functions(db):
    c = db.conn
    c.create_collation('tsqldt', lambda a, b: (dt_norm(a) > dt_norm(b)) - (dt_norm(a) < dt_norm(b)))
    c.create_collation('tsql', lambda a, b: (a.rstrip(' ').lower() > b.rstrip(' ').lower()) - (a.rstrip(' ').lower() < b.rstrip(' ').lower()))
    def wrap(f):
        def g(*a):
            try: return f(*a)
            except SqlError as e:
                db.fn_error = e
                raise
            except Exception as e:
                db.fn_error = SqlError(245, 'Conversion failed: %s' % e)
                raise
        return g
    for name, n, f in [
        ('getdate', 0, lambda: fmt_dt(now())), ('getutcdate', 0, lambda: fmt_dt(dt.datetime.utcnow())),
        ('sysdatetime', 0, lambda: fmt_dt(now())), ('newid', 0, lambda: str(uuid.uuid4()).upper()),
        ('len', 1, nn(lambda s: len(str(s).rstrip(' ')))), ('datalength', 1, nn(lambda s: len(s) if isinstance(s, bytes) else len(str(s)) * 2)),
        ('charindex', 2, f_charindex), ('charindex', 3, f_charindex),
        ('_left', 2, nn(lambda s, k: str(s)[:max(int(k), 0)])), ('_right', 2, nn(lambda s, k: str(s)[-int(k):] if int(k) > 0 else '')),
        ('_convert', 2, f_convert), ('_convert', 3, f_convert), ('_dtnorm', 2, dt_norm), ('_dateadd', 3, f_dateadd),
        ('_datediff', 3, f_datediff), ('_datepart', 2, f_datepart), ('_datename', 2, f_datename),
        ('year', 1, nn(lambda v: parse_dt(v).year)), ('month', 1, nn(lambda v: parse_dt(v).month)),
        ('day', 1, nn(lambda v: parse_dt(v).day)), ('ceiling', 1, nn(lambda v: int(-(-D(str(v)) // 1)))),
        ('floor', 1, nn(lambda v: int(D(str(v)) // 1) if D(str(v)) >= 0 else int(-(-D(str(v)) // 1)) - (D(str(v)) % 1 != 0))),
        ('replicate', 2, nn(lambda s, k: str(s) * int(k))), ('space', 1, nn(lambda k: ' ' * int(k))),
        ('isnumeric', 1, f_isnumeric), ('power', 2, nn(lambda a, b: a ** b)), ('square', 1, nn(lambda a: a * a)),
        ('db_name', 0, lambda: db.name), ('db_id', 0, lambda: db.dbid), ('db_id', 1, lambda n: 1 if n else None),
        ('serverproperty', 1, lambda p: {'engineedition': 3, 'productversion': '10.50.1600.1', 'edition': 'Enterprise Edition'}.get(str(p).lower())),
        ('suser_sname', 0, lambda: 'sa'), ('user_name', 0, lambda: 'dbo'), ('host_name', 0, lambda: 'localhost'),
        ('concat', -1, lambda *a: ''.join(raw_text(x) for x in a if x is not None)),
        ('quotename', 1, nn(lambda n: '[%s]' % str(n).replace(']', ']]'))),
        ('object_id', 1, lambda n: db.object_id(n)), ('object_id', 2, lambda n, t: db.object_id(n)),
        ('_rowversion', 0, db.next_rowversion),
    ]:
        c.create_function(name, n, wrap(f))

# ----------------------------------------------------------------------------------------- tokens

TOKRE = re.compile(r"""(\s+|--[^\n]*|/\*.*?\*/)|[Nn]?'((?:[^']|'')*)'|\[((?:[^\]]|\]\])*)\]|"((?:[^"]|"")*)"|(0x[0-9A-Fa-f]*|(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?)|(@@?[\w$#@]+)|([^\W\d][\w$#@]*|\#\#?\w+)|(<>|!=|>=|<=|!<|!>|\|\||[-+*/%=<>(),.;~&|^!:])""", re.S)
KINDS = (None, 's', 'i', 'i', 'n', 'v', 'w', 'o')

def tokenize(sql):
    out, i = [], 0
    while i < len(sql):
        m = TOKRE.match(sql, i)
        if not m: raise SqlError(102, "Incorrect syntax near '%s'." % sql[i:i + 20])
        i = m.end()
        g = m.lastindex
        if g == 1: continue
        v = m.group(g)
        if g == 2: v = v.replace("''", "'")
        elif g == 3: v = v.replace(']]', ']')
        elif g == 4: v = v.replace('""', '"')
        out.append((KINDS[g - 1], v))
    return out

def W(t):
    return t[1].upper() if t and t[0] == 'w' else None

def isname(t):
    return t[0] in 'iw'

def O(t, v):
    return t[0] == 'o' and t[1] == v

def match_paren(t, i):
    depth = 0
    for j in range(i, len(t)):
        if t[j][0] == 'o':
            if t[j][1] == '(': depth += 1
            elif t[j][1] == ')':
                depth -= 1
                if depth == 0: return j
    raise SqlError(102, "Incorrect syntax near ')'.")

def split_commas(t):
    out, cur, depth = [], [], 0
    for x in t:
        if x[0] == 'o' and x[1] in '()': depth += 1 if x[1] == '(' else -1
        if depth == 0 and O(x, ','):
            out.append(cur)
            cur = []
        else: cur.append(x)
    out.append(cur)
    return out

def render(t):
    out = []
    for k, v in t:
        if k == 's': out.append("'" + v.replace("'", "''") + "'")
        elif k == 'i': out.append('"' + v.replace('"', '""') + '"')
        elif k == 'v': out.append(v.lower())
        elif k == 'w' and v[0] == '#':
            out.append('"%s"' % v)
        elif k == 'n' and v[:2].lower() == '0x': out.append("X'" + v[2:] + ("0" if len(v) % 2 else "") + "'")
        else: out.append(v)
    return ' '.join(out)

STARTS = set('SELECT INSERT UPDATE DELETE DECLARE SET IF ELSE BEGIN END COMMIT ROLLBACK SAVE EXEC EXECUTE CREATE '
             'DROP ALTER TRUNCATE PRINT RETURN WHILE USE MERGE WITH GO RAISERROR BREAK CONTINUE'.split())

def stmt_end(t, i, first):
    """Index just past the statement that starts at t[i] (T-SQL needs no ';' between statements)."""
    depth = case = 0
    seen = set()
    j = i + 1
    while j < len(t):
        k, v = t[j]
        if k == 'o':
            if v == '(': depth += 1
            elif v == ')': depth -= 1
            elif v == ';' and depth == 0: return j
        elif depth == 0 and k == 'w':
            u = v.upper()
            if u == 'CASE': case += 1
            elif u == 'END' and case: case -= 1
            elif u in STARTS and not (u == 'ELSE' and case):
                p = t[j - 1]
                pu = p[1].upper()
                nx = t[j + 1] if j + 1 < len(t) else ('o', '')
                dml = seen & {'SELECT', 'INSERT', 'UPDATE', 'DELETE'}
                if u == 'SELECT' and (pu in ('UNION', 'ALL', 'EXCEPT', 'INTERSECT', '(') or
                                      (first in ('INSERT', 'CREATE', 'WITH') and not dml - {'INSERT'} and 'VALUES' not in seen) or
                                      (first == 'WITH' and not dml)):
                    pass
                elif u == 'SET' and first == 'UPDATE' and 'SET' not in seen: pass
                elif u in ('UPDATE', 'DELETE', 'INSERT') and ((pu in ('FOR', 'ON', 'THEN') and first != 'SET') or (first == 'WITH' and not dml)):
                    pass
                elif u == 'WITH' and not (isname(nx) and j + 2 < len(t) and (W(t[j + 2]) == 'AS' or O(t[j + 2], '('))):
                    pass
                else: return j
            seen.add(u)
        j += 1
    return j

def skip_semis(t, i):
    while i < len(t) and O(t[i], ';'): i += 1
    return i

def parse_stmt(t, i):
    if i >= len(t): raise SqlError(102, "Incorrect syntax near the end of the batch.")
    u = W(t[i])
    nu = W(t[i + 1]) if i + 1 < len(t) else None
    if u == 'WHILE':
        c = stmt_end(t, i, 'WHILE')
        body, j = parse_stmt(t, skip_semis(t, c))
        return ('while', t[i + 1:c], body), j
    if u in ('BREAK', 'CONTINUE'): return (u.lower(),), i + 1
    if u == 'IF':
        j = stmt_end(t, i, 'IF')
        then, j = parse_stmt(t, skip_semis(t, j))
        j2 = skip_semis(t, j)
        els = None
        if j2 < len(t) and W(t[j2]) == 'ELSE': els, j = parse_stmt(t, skip_semis(t, j2 + 1))
        return ('if', t[i + 1:stmt_end(t, i, 'IF')], then, els), j
    if u == 'BEGIN' and nu in ('TRAN', 'TRANSACTION'):
        j = i + 2
        name = None
        if j < len(t) and (t[j][0] in 'iv' or (t[j][0] == 'w' and W(t[j]) not in STARTS)): name, j = t[j][1], j + 1
        return ('tran', 'begin', name), j
    if u == 'BEGIN':
        if nu in ('TRY', 'CATCH', 'DISTRIBUTED'): raise unsupported('BEGIN ' + nu)
        body, j = [], i + 1
        while True:
            j = skip_semis(t, j)
            if j >= len(t): raise SqlError(102, "Incorrect syntax near 'BEGIN'.")
            if W(t[j]) == 'END': return ('block', body), j + 1
            node, j = parse_stmt(t, j)
            body.append(node)
    if u in ('COMMIT', 'ROLLBACK', 'SAVE'):
        j = i + 1
        if j < len(t) and W(t[j]) in ('TRAN', 'TRANSACTION', 'WORK'): j += 1
        name = None
        if j < len(t) and (t[j][0] in 'iv' or (t[j][0] == 'w' and W(t[j]) not in STARTS)): name, j = t[j][1], j + 1
        return ('tran', u.lower(), name), j
    if u is None: raise SqlError(102, "Incorrect syntax near '%s'." % t[i][1])
    j = stmt_end(t, i, u)
    return ('sql', u, t[i:j]), j

# ---------------------------------------------------------------------------------------- rewrite

HINTS = set('NOLOCK READUNCOMMITTED UPDLOCK ROWLOCK HOLDLOCK READPAST TABLOCK TABLOCKX PAGLOCK XLOCK NOWAIT INDEX '
            'READCOMMITTED SERIALIZABLE REPEATABLEREAD FORCESEEK NOEXPAND'.split())
FUNCMAP = {'ISNULL': 'ifnull', 'SCOPE_IDENTITY': 'last_insert_rowid', 'LEFT': '_left', 'RIGHT': '_right',
           'COUNT_BIG': 'count', 'CEILING': 'ceiling', 'NCHAR': 'char'}
STRFUNCS = {'SUBSTRING', 'SUBSTR', 'LTRIM', 'RTRIM', 'TRIM', 'UPPER', 'LOWER', 'REPLACE', '_LEFT', '_RIGHT',
            'REPLICATE', 'SPACE', '_DATENAME', 'NEWID', 'CHAR', 'NCHAR', 'DB_NAME', 'STR', 'GETDATE'}
BOUNDARY = set('SELECT FROM WHERE AND OR ON AS WHEN THEN ELSE END SET VALUES LIKE IN IS NOT BETWEEN ORDER GROUP BY '
               'HAVING JOIN UNION CASE INTO LIMIT OFFSET RETURN PRINT'.split())
JOINWORDS = {'INNER', 'LEFT', 'RIGHT', 'FULL', 'JOIN', 'CROSS', 'OUTER'}
LIST_END = set('FROM INTO WHERE GROUP ORDER UNION HAVING EXCEPT INTERSECT OPTION FOR'.split())
VARS = {'@@IDENTITY': [('w', 'last_insert_rowid'), ('o', '('), ('o', ')')],
        '@@ROWCOUNT': [('w', 'changes'), ('o', '('), ('o', ')')], '@@ERROR': [('n', '0')],
        '@@VERSION': [('s', 'Microsoft SQL Server 2008 R2 (stand-in)')], '@@SPID': [('n', '51')]}

def alias_after(t, j):
    if j < len(t) and W(t[j]) == 'AS' and j + 1 < len(t) and isname(t[j + 1]): return t[j + 1][1].lower()
    if j < len(t) and t[j][0] == 'i': return t[j][1].lower()
    return None

class Rewriter:
    def __init__(self, sess):
        self.s = sess
        self.hints = {}
    def names(self, t):
        out, i = [], 0
        while i < len(t):
            x = t[i]
            if isname(x) and i + 1 < len(t) and O(t[i + 1], '.') and (i == 0 or not O(t[i - 1], '.')):
                if i + 3 < len(t) and isname(t[i + 2]) and t[i + 2][1].lower() == 'dbo' and O(t[i + 3], '.'):
                    i += 2
                    continue
                if i + 2 < len(t) and O(t[i + 2], '.'):
                    i += 3
                    continue
                low = x[1].lower()
                if low == 'dbo' and i + 2 < len(t):
                    i += 2
                    continue
                if low in ('sys', 'information_schema') and i + 2 < len(t):
                    out.append(('i', low.replace('information_schema', 'INFORMATION_SCHEMA') + '_' + t[i + 2][1].lower()))
                    i += 3
                    continue
            out.append(x)
            i += 1
        return out
    def prepass(self, t):
        """Hints, CAST/CONVERT/DATEADD argument reshaping, alias types (in place, before the main pass)."""
        out, i = [], 0
        while i < len(t):
            x, u = t[i], W(t[i])
            nxt = t[i + 1] if i + 1 < len(t) else ('o', '')
            if u in ('WITH', 'OPTION') and O(nxt, '(') and i + 2 < len(t) and (W(t[i + 2]) in HINTS or u == 'OPTION'):
                i = match_paren(t, i + 1) + 1
                continue
            if O(x, '(') and W(nxt) in HINTS and out and isname(out[-1]):
                i = match_paren(t, i) + 1
                continue
            if u in ('UNION', 'EXCEPT', 'INTERSECT'):
                p = i + 2 if W(nxt) == 'ALL' else i + 1
                if p + 1 < len(t) and O(t[p], '(') and W(t[p + 1]) == 'SELECT':
                    e = match_paren(t, p)
                    t = t[:p] + t[p + 1:e] + t[e + 1:]
            if u == 'COLLATE' and isname(nxt):
                i += 2
                continue
            if u in ('CAST', 'CONVERT', 'TRY_CONVERT', 'TRY_CAST') and O(nxt, '('):
                e = match_paren(t, i + 1)
                inner = t[i + 2:e]
                if u.endswith('CAST'):
                    depth, k = 0, None
                    for q, y in enumerate(inner):
                        if y[0] == 'o' and y[1] in '()': depth += 1 if y[1] == '(' else -1
                        if depth == 0 and W(y) == 'AS': k = q
                    if k is None: raise SqlError(102, "Incorrect syntax near 'CAST'.")
                    ty, args = ' '.join(y[1] for y in inner[k + 1:]), [inner[:k]]
                else:
                    parts = split_commas(inner)
                    ty, args = ' '.join(y[1] for y in parts[0]), parts[1:]
                al = alias_after(t, e + 1)
                if al: self.hints[al] = ty
                new = [('w', '_convert'), ('o', '('), ('s', ty)]
                for a in args: new += [('o', ',')] + a
                t = t[:i] + new + t[e:]
                continue
            if isname(x) and O(nxt, '(') and x[1].lower() in self.s.db.functypes:      # fn(...) AS alias: the RETURNS type
                e = match_paren(t, i + 1)
                self.hints[alias_after(t, e + 1) or render(t[i:e + 1]).lower()] = self.s.db.functypes[x[1].lower()]
            if u in ('DATEADD', 'DATEDIFF', 'DATEPART', 'DATENAME') and O(nxt, '(') and i + 2 < len(t):
                out += [('w', '_' + u.lower()), ('o', '('), ('s', t[i + 2][1].lower())]
                i += 3
                continue
            if u == 'CASE':
                e, depth = i + 1, 0
                while e < len(t):
                    if W(t[e]) == 'CASE': depth += 1
                    elif W(t[e]) == 'END':
                        if depth == 0: break
                        depth -= 1
                    e += 1
                al = alias_after(t, e + 1)
                if al:
                    for q in range(i, e):
                        if W(t[q]) == 'THEN' and W(t[q + 1]) in ('CAST', 'CONVERT'):
                            inner = t[q + 3:match_paren(t, q + 2)]
                            if W(t[q + 1]) == 'CONVERT': self.hints[al] = split_commas(inner)[0][0][1]
                            else: self.hints[al] = inner[-1][1] if not O(inner[-1], ')') else inner[-4][1]
                            break
            out.append(x)
            i += 1
        return out
    def select_aliases(self, t):
        """T-SQL 'SELECT name = expr' items -> 'expr AS name'."""
        for i in reversed([i for i, x in enumerate(t) if W(x) == 'SELECT']):
            j = i + 1
            if j < len(t) and W(t[j]) in ('DISTINCT', 'ALL'): j += 1
            if j < len(t) and W(t[j]) == 'TOP': j = match_paren(t, j + 1) + 1 if O(t[j + 1], '(') else j + 2
            e, depth = j, 0
            while e < len(t):
                x = t[e]
                if x[0] == 'o' and x[1] in '()':
                    depth += 1 if x[1] == '(' else -1
                    if depth < 0: break
                elif depth == 0 and (O(x, ';') or W(x) in LIST_END): break
                e += 1
            items, new = split_commas(t[j:e]), []
            if not any(len(it) > 2 and it[0][0] in 'iws' and O(it[1], '=') for it in items): continue
            for it in items:
                if len(it) > 2 and it[0][0] in 'iws' and O(it[1], '='): it = it[2:] + [('w', 'AS'), ('i', it[0][1])]
                new += it + [('o', ',')]
            t = t[:j] + new[:-1] + t[e:]
        return t
    def for_xml(self, t):
        """'(SELECT expr FROM ... FOR XML PATH(''))' (the values of expr run together) -> '(SELECT group_concat(expr, '') FROM ...)'."""
        i = 0
        while i + 5 < len(t):
            if not (W(t[i]) == 'FOR' and W(t[i + 1]) == 'XML' and W(t[i + 2]) == 'PATH' and O(t[i + 3], '(')
                    and t[i + 4] == ('s', '') and O(t[i + 5], ')')):
                i += 1
                continue
            k, depth = i - 1, 0
            while k >= 0 and not (O(t[k], '(') and depth == 0):
                depth += O(t[k], ')') - O(t[k], '(')
                k -= 1
            if k < 0 or W(t[k + 1]) != 'SELECT': return t
            f, depth = k + 2, 0
            while f < i and not (W(t[f]) == 'FROM' and depth == 0):
                depth += O(t[f], '(') - O(t[f], ')')
                f += 1
            t = t[:k + 2] + [('w', 'group_concat'), ('o', '(')] + t[k + 2:f] + [('o', ','), ('s', ''), ('o', ')')] + t[f:i] + t[i + 6:]
            i = k
        return t
    def nested_joins(self, t):
        """'a JOIN b JOIN c ON b-c ON a-b' (SQL Server) -> 'a JOIN (b JOIN c ON b-c) ON a-b'."""
        ins, stacks, depth = {}, {}, 0
        for i, x in enumerate(t):
            if O(x, '('): depth += 1
            elif O(x, ')'): depth -= 1
            elif W(x) == 'JOIN':
                j = match_paren(t, i + 1) + 1 if O(t[i + 1], '(') else i + 2
                while j + 1 < len(t) and O(t[j], '.'): j += 2
                if j < len(t) and W(t[j]) == 'AS': j += 1
                if j < len(t) and isname(t[j]) and W(t[j]) not in JOINWORDS | {'ON', 'WHERE'}: j += 1
                nested = j < len(t) and W(t[j]) in JOINWORDS and W(t[j]) != 'CROSS'
                if W(t[i - 1]) != 'CROSS':
                    stacks.setdefault(depth, []).append(nested)
                    if nested: ins[i + 1] = ('o', '(')
            elif W(x) == 'ON' and stacks.get(depth):
                if stacks[depth].pop(): ins[i] = ('o', ')')
        if not ins: return t
        out = []
        for i, x in enumerate(t):
            if i in ins: out.append(ins[i])
            out.append(x)
        return out
    def main(self, t):
        out, i, depth, limits = [], 0, 0, {}
        while i < len(t):
            x, u = t[i], W(t[i])
            nxt = t[i + 1] if i + 1 < len(t) else ('o', '')
            if x[0] == 'o' and x[1] in '()':
                if x[1] == ')':
                    if depth in limits: out += [('w', 'LIMIT')] + limits.pop(depth)
                    depth -= 1
                else: depth += 1
            elif u == 'SELECT':
                out.append(x)
                i += 1
                if i < len(t) and W(t[i]) in ('DISTINCT', 'ALL'):
                    out.append(t[i])
                    i += 1
                if i < len(t) and W(t[i]) == 'TOP':
                    if O(t[i + 1], '('):
                        e = match_paren(t, i + 1)
                        lim, i = t[i + 1:e + 1], e + 1
                    else: lim, i = [t[i + 1]], i + 2
                    if i < len(t) and W(t[i]) == 'PERCENT': i += 1
                    else: limits[depth] = lim
                    if i < len(t) and W(t[i]) == 'WITH' and W(t[i + 1]) == 'TIES': i += 2
                continue
            elif u in ('UPDATE', 'DELETE') and W(nxt) == 'TOP': raise unsupported(u + ' TOP')
            elif u == 'INSERT' and W(nxt) != 'INTO':
                out += [x, ('w', 'INTO')]
                i += 1
                continue
            elif u == 'DELETE' and W(nxt) != 'FROM' and isname(nxt):
                out += [x, ('w', 'FROM')]
                i += 1
                continue
            elif u == 'OFFSET':
                e = i + 1
                while e < len(t) and W(t[e]) not in ('ROWS', 'ROW'): e += 1
                off = self.main(t[i + 1:e])
                if e + 2 < len(t) and W(t[e + 1]) == 'FETCH':
                    f = e + 3
                    while f < len(t) and W(t[f]) not in ('ROWS', 'ROW'): f += 1
                    out += [('w', 'LIMIT')] + self.main(t[e + 3:f]) + [('w', 'OFFSET')] + off
                    i = f + 2
                else:
                    out += [('w', 'LIMIT'), ('n', '-1'), ('w', 'OFFSET')] + off
                    i = e + 1
                continue
            elif u in FUNCMAP and O(nxt, '('): x = ('w', FUNCMAP[u])
            elif x[0] == 'v' and x[1].startswith('@@'):
                r = VARS.get(x[1].upper())
                if x[1].upper() == '@@TRANCOUNT': r = [('n', str(len(self.s.trans)))]
                if r is None: raise unsupported(x[1])
                out += r
                i += 1
                continue
            elif u == 'MERGE' or (u == 'FOR' and W(nxt) in ('XML', 'JSON')) or u == 'PIVOT' or (u in ('CROSS', 'OUTER') and W(nxt) == 'APPLY'):
                raise unsupported(u + ' ' + nxt[1])
            out.append(x)
            i += 1
        if 0 in limits: out += [('w', 'LIMIT')] + limits.pop(0)
        return out

    # --- string + concatenation
    def is_str_end(self, t, j):
        """Does the operand ending at t[j] give a string?"""
        if j < 0: return False
        x = t[j]
        if x[0] == 's': return True
        if x[0] == 'v': return x[1].lower().lstrip('@') in self.s.strvars
        if isname(x): return self.s.db.is_strcol(x[1]) and not (j + 1 < len(t) and O(t[j + 1], '('))
        if O(x, ')'):
            k = j
            depth = 0
            while k >= 0:
                if O(t[k], ')'): depth += 1
                elif O(t[k], '('):
                    depth -= 1
                    if depth == 0: break
                k -= 1
            return self.is_str_call(t, k) if k > 0 and isname(t[k - 1]) else self.is_str_end(t, j - 1)
        return False
    def is_str_call(self, t, k):
        f = t[k - 1][1].upper()
        if f == '_CONVERT': return split_type(t[k + 1][1])[0] in STRS
        if f in ('IFNULL', 'COALESCE', 'MAX', 'MIN', 'NULLIF'): return self.is_str_start(t, k + 1)
        return f in STRFUNCS
    def is_str_start(self, t, j):
        if j >= len(t): return False
        x = t[j]
        if x[0] in 'sv': return self.is_str_end(t, j)
        if O(x, '('): return self.is_str_start(t, j + 1)
        if isname(x):
            if j + 1 < len(t) and O(t[j + 1], '('): return self.is_str_call(t, j + 1)
            while j + 2 < len(t) and O(t[j + 1], '.') and isname(t[j + 2]): j += 2
            return self.s.db.is_strcol(t[j][1])
        return False
    def concat(self, t):
        plus = [i for i, x in enumerate(t) if O(x, '+')]
        if not plus: return t
        chains, stack, cur = [], [], []
        for i, x in enumerate(t):
            if O(x, '('):
                stack.append(cur)
                cur = []
            elif O(x, ')'):
                chains.append(cur)
                cur = stack.pop() if stack else []
            elif O(x, '+'): cur.append(i)
            elif (x[0] == 'o' and x[1] in (',', '=', '<', '>', '<=', '>=', '<>', '!=', ';')) or (W(x) in BOUNDARY):
                chains.append(cur)
                cur = []
        chains.append(cur)
        t = list(t)
        for ch in chains:
            if any(self.is_str_end(t, i - 1) or self.is_str_start(t, i + 1) for i in ch):
                for i in ch: t[i] = ('o', '||')
        return t
    def numlits(self, t):
        """x op '12.5' (x a name, @variable or (call)): SQL Server makes the string a number when x is numeric (here: holds one)."""
        for i in range(len(t) - 1, 1, -1):
            if not (t[i][0] == 's' and NUM_RE.match(t[i][1]) and t[i - 1][0] == 'o' and t[i - 1][1] in ('=', '<>', '!=', '<', '>', '<=', '>=')):
                continue
            k, depth = i - 2, 0
            if O(t[k], ')'):
                for k in range(i - 2, -1, -1):
                    depth += O(t[k], ')') - O(t[k], '(')
                    if depth == 0: break
                k -= k > 0 and isname(t[k - 1]) and W(t[k - 1]) not in BOUNDARY
            elif k > 1 and O(t[k - 1], '.'): k -= 2
            elif not (t[k][0] == 'v' or isname(t[k]) and W(t[k]) not in BOUNDARY): continue
            if k == 0 or O(t[k - 1], '(') or O(t[k - 1], ',') or W(t[k - 1]) in BOUNDARY:
                t = t[:i] + [('w', 'CASE'), ('w', 'WHEN'), ('w', 'typeof'), ('o', '(')] + t[k:i - 1] + [('o', ')'), ('w', 'IN'), ('o', '('), ('s', 'integer'),
                             ('o', ','), ('s', 'real'), ('o', ')'), ('w', 'THEN'), ('n', t[i][1].strip()), ('w', 'ELSE'), t[i], ('w', 'END')] + t[i + 1:]
        return t
    def rewrite(self, t):
        return render(self.numlits(self.concat(self.main(self.for_xml(self.nested_joins(self.prepass(self.select_aliases(self.names(t)))))))))

# -------------------------------------------------------------------------------------- database

class TV:
    """A value read from a column with a declared type (from sqlite3 converters)."""
    __slots__ = ('k', 'raw')
    def __init__(self, k, raw):
        self.k, self.raw = k, raw

REGISTERED = set()

def register_converter(name):
    name = name.lower()
    if name not in REGISTERED:
        REGISTERED.add(name)
        sqlite3.register_converter(name, lambda b, k=name: TV(k, b))

# Text columns get no converter: sqlite3 gives None instead of calling one for a zero-length value, which would read
# '' back as NULL; result_set types them from the column's declared type instead.
for _n in list(INTS) + list(DECS) + list(DATES) + list(BINS) + ['bit', 'uniqueidentifier']:
    register_converter(_n)

class Database:
    def __init__(self, server, name, folders):
        self.name, self.server = name, server
        self.lock = threading.RLock()
        self.turn, self.owner = threading.Condition(self.lock), None    # owner: the session with an open transaction
        self.fn_error = None
        self.procs = {}           # lower-case name -> (parameters, statements) of CREATE PROCEDURE
        self.functypes = {}       # lower-case name -> RETURNS type of CREATE FUNCTION (types the result column)
        self.rowversion = 0
        self.dbid = 1 if name.lower() == 'master' else 5 + sorted(server.folders).index(name.lower()) if name.lower() in server.folders else 5
        path = ':memory:'
        exists = False
        if server.data_dir:
            path = os.path.join(server.data_dir, name + '.sqlite')
            exists = os.path.exists(path)
        self.conn = sqlite3.connect(path, check_same_thread=False, isolation_level=None,
                                    detect_types=sqlite3.PARSE_DECLTYPES)
        register_functions(self)
        self.strcols, self.numcols, self.coltypes = set(), set(), {}
        self.errors = []
        if not exists:
            self.conn.executescript(SYSVIEWS)
            self.conn.executemany('INSERT INTO sys_databases VALUES (?, ?)',
                                  [(os.path.basename(server.folders[k][0]), i + 5) for i, k in enumerate(sorted(server.folders))] + [('master', 1)])
        self.conn.executescript(MODULES)
        files = sorted((fn, os.path.join(d, fn)) for d in folders for fn in os.listdir(d) if fn.lower().endswith('.sql'))
        # A kept --data-dir file is not loaded again, but gets its functions again (they live in the connection).
        for fn, path in files:
            with open(path, encoding='utf-8-sig') as f: text = f.read()
            for b in re.split(r'(?im)^\s*GO\s*;?\s*$', text):
                if b.strip() and (not exists or func_match(b)):
                    s = Session(self)
                    try: s.batch(b, Out(False))
                    except Exception as e:
                        e = e if isinstance(e, SqlError) else internal(e)
                        self.errors.append('%s/%s: error %d: %s' % (name, fn, e.num, e.msg))
                    s.close()
        self.conn.executescript(SYSVIEWS2)
        self.refresh()
    def next_rowversion(self):
        """A new 8-byte timestamp/rowversion value, rising within the database (also across --data-dir runs)."""
        self.rowversion = max(self.rowversion + 1, time.time_ns() // 100)
        return self.rowversion.to_bytes(8, 'big')
    def refresh(self):
        self.strcols, self.numcols, self.bigids, self.coltypes = set(), set(), set(), {}
        for (tn, sql) in self.conn.execute("SELECT name || '', sql || '' FROM sqlite_master WHERE type='table'").fetchall():
            for row in self.conn.execute('PRAGMA table_info("%s")' % tn.replace('"', '""')).fetchall():
                ty = re.split(r'[\s(]', row[2].lower() or 'x')[0]
                if ty.startswith(('decimal_', 'numeric_')): register_converter(ty)
                (self.strcols if ty in STRS else self.numcols).add(row[1].lower())
                self.coltypes.setdefault(row[1].lower(), set()).add(ty)
    def is_strcol(self, n):
        n = n.lower()
        return n in self.strcols and n not in self.numcols
    def object_id(self, n):
        if n is None: return None
        n = str(n).split('.')[-1].strip('[]"')
        r = self.conn.execute("SELECT object_id + 0 FROM sys_objects WHERE lower(name)=lower(?)", (n,)).fetchone()    # + 0: no declared type, a plain int
        return r[0] if r else None

SYSVIEWS = """
CREATE TABLE sys_databases(name nvarchar COLLATE NOCASE, database_id int);
CREATE VIEW INFORMATION_SCHEMA_TABLES AS SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME,
  CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM sqlite_master
  WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name <> 'sys_databases' AND name NOT LIKE 'INFORMATION_SCHEMA_%' AND name NOT LIKE 'sys%';
CREATE VIEW INFORMATION_SCHEMA_COLUMNS AS SELECT 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME,
  p.cid + 1 AS ORDINAL_POSITION, p.type AS DATA_TYPE FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type='table';
CREATE VIEW sys_objects AS SELECT rowid AS object_id, name, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type,
  1 AS schema_id FROM sqlite_master WHERE type IN ('table','view');
CREATE VIEW sys_tables AS SELECT object_id, name, 1 AS schema_id FROM sys_objects WHERE type='U';
CREATE VIEW sysobjects AS SELECT object_id AS id, name, type AS xtype, type FROM sys_objects;
"""

# Procedures and functions created from db/ (kept by the stand-in, not by SQLite): a table of this connection, re-filled at
# each load, listed with the tables by the temporary views sys.objects, sysobjects and sys.procedures (type 'P' / 'FN').
MODULES = """
CREATE TEMP TABLE sys_modules(name nvarchar COLLATE NOCASE PRIMARY KEY, type varchar);
CREATE TEMP VIEW sys_objects AS SELECT rowid AS object_id, name, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type,
  1 AS schema_id FROM main.sqlite_master WHERE type IN ('table','view')
  UNION ALL SELECT 1000000 + rowid, name, type, 1 FROM sys_modules;
CREATE TEMP VIEW sysobjects AS SELECT object_id AS id, name, type AS xtype, type FROM sys_objects;
CREATE TEMP VIEW sys_procedures AS SELECT object_id, name, type, schema_id FROM sys_objects WHERE type = 'P';
"""

# Column catalogue views, from the real tables (also added to --data-dir files made before them).
SYSVIEWS2 = """
CREATE VIEW IF NOT EXISTS sys_all_columns AS SELECT m.rowid AS object_id, p.name AS name, p.cid + 1 AS column_id,
  p.type AS type_name, 1 - p."notnull" AS is_nullable FROM sqlite_master m, pragma_table_info(m.name) p
  WHERE m.type IN ('table','view') AND m.name NOT LIKE 'sqlite_%';
CREATE VIEW IF NOT EXISTS sys_columns AS SELECT * FROM sys_all_columns;
CREATE VIEW IF NOT EXISTS syscolumns AS SELECT object_id AS id, name, column_id AS colid FROM sys_all_columns;
"""

# ---------------------------------------------------------------------------------- result sets

COLL = b'\x04\x08\xd0\x00\x00'          # Chinese_PRC_CI_AS (code page 936)

def b_varchar(s):
    b = s.encode('utf-16-le')
    return bytes([len(b) // 2]) + b

def us_varchar(s):
    b = s.encode('utf-16-le')
    return struct.pack('<H', len(b) // 2) + b

def plp(b):
    return struct.pack('<Q', len(b)) + (struct.pack('<I', len(b)) + b if b else b'') + b'\0\0\0\0'

def t_int(n):
    f = {1: '<B', 2: '<h', 4: '<i', 8: '<q'}[n]
    return bytes([0x26, n]), lambda v: b'\0' if v is None else bytes([n]) + struct.pack(f, v)

def t_dec(p, s):
    def enc(v):
        if v is None: return b'\0'
        n = int(v.scaleb(s).to_integral_value(decimal.ROUND_HALF_UP))
        return b'\x11' + bytes([n >= 0]) + abs(n).to_bytes(16, 'little')
    return bytes([0x6a, 17, p, s]), enc

def t_money(v):
    if v is None: return b'\0'
    n = int((v * 10000).to_integral_value(decimal.ROUND_HALF_UP))
    return b'\x08' + struct.pack('<iI', n >> 32, n & 0xffffffff)

def t_dt(v):
    if v is None: return b'\0'
    dd = v - DT0
    return b'\x08' + struct.pack('<iI', dd.days, int(round((dd.seconds + dd.microseconds / 1e6) * 300)))

def t_date(v):
    return b'\0' if v is None else b'\x03' + v.toordinal().__sub__(1).to_bytes(3, 'little')

def t_str(vals):
    if any(v is not None and len(v) > 4000 for v in vals):
        return b'\xe7\xff\xff' + COLL, lambda v: b'\xff' * 8 if v is None else plp(v.encode('utf-16-le'))
    return b'\xe7\x40\x1f' + COLL, lambda v: b'\xff\xff' if v is None else struct.pack('<H', len(v.encode('utf-16-le'))) + v.encode('utf-16-le')

def t_bin(vals):
    if any(v is not None and len(v) > 8000 for v in vals):
        return b'\xa5\xff\xff', lambda v: b'\xff' * 8 if v is None else plp(v)
    return b'\xa5\x40\x1f', lambda v: b'\xff\xff' if v is None else struct.pack('<H', len(v)) + v

def kind_of(k):
    """Declared SQLite type name -> (python converter from text, type builder) ."""
    if k in INTS: return 'int'
    for group, name in ((STRS, 'str'), (DATES, 'dt'), (BINS, 'bin')):
        if k in group: return name
    if k.startswith(('decimal', 'numeric')): return 'dec'
    if k in ('money', 'smallmoney'): return 'money'
    if k in ('float', 'real', 'double'): return 'float'
    return k if k in ('bit', 'uniqueidentifier') else None

def raw_text(v):
    if isinstance(v, bytes): return v.decode('utf-8', 'replace')
    return v if isinstance(v, str) else str(v)

def convert_column(k, name, vals, db):
    """Values of one column -> (type info bytes, encoder, values) following the declared type k."""
    kind = kind_of(k)
    txt = [None if v is None else raw_text(v) for v in vals]
    if kind == 'int':
        n = INTS[k]
        if k == 'integer' and n == 4 and any(v is not None and not -2**31 <= int(D(v)) < 2**31 for v in txt): n = 8
        return t_int(n) + ([None if v is None else int(D(v.strip())) for v in txt],)
    if kind == 'bit':
        return bytes([0x68, 1]), lambda v: b'\0' if v is None else bytes([1, v]), \
            [None if v is None else int(v.strip().lower() not in ('0', 'false', '0.0', '')) for v in txt]
    if kind in ('dec', 'money'):
        ds = [None if v is None else D(v.strip()) for v in txt]
        if kind == 'money': return bytes([0x6e, 8]), t_money, ds
        m = re.match(r'\w+?_(\d+)_(\d+)$', k)
        p, s = (int(m[1]), int(m[2])) if m else (18, 0)
        if not m: s = max([-v.as_tuple().exponent for v in ds if v is not None] + [0])
        if any(v is not None and abs(v) >= D(10) ** (p - s) for v in ds): p = 38
        return t_dec(p, s) + (ds,)
    if kind == 'float':
        n = 4 if k == 'real' else 8
        return bytes([0x6d, n]), lambda v: b'\0' if v is None else bytes([n]) + struct.pack('<f' if n == 4 else '<d', v), \
            [None if v is None else float(v) for v in txt]
    if kind == 'dt':
        ds = [None if v is None else parse_dt(v) for v in txt]
        if k == 'date': return b'\x28', t_date, [None if v is None else v.date() for v in ds]
        return bytes([0x6f, 8]), t_dt, ds
    if kind == 'uniqueidentifier':
        return bytes([0x24, 16]), lambda v: b'\0' if v is None else b'\x10' + v.bytes_le, \
            [None if v is None else uuid.UUID(v.strip()) for v in txt]
    if k == 'rowversion':                         # timestamp/rowversion: binary(8), as SQL Server returns it
        bs = [v if isinstance(v, bytes) or v is None else str(v).encode() for v in vals]
        return b'\xad\x08\x00', lambda v: b'\xff\xff' if v is None else struct.pack('<H', len(v)) + v, bs
    if kind == 'bin':
        bs = [v if isinstance(v, bytes) or v is None else str(v).encode() for v in vals]
        return t_bin(bs) + (bs,)
    return t_str(txt) + (txt,)

def infer_column(vals):
    nn_ = [v for v in vals if v is not None]
    if nn_ and all(isinstance(v, int) for v in nn_):
        return convert_column('int' if all(-2**31 <= v < 2**31 for v in nn_) else 'bigint', '', vals, None)
    if nn_ and all(isinstance(v, (int, float)) for v in nn_):
        ds = [None if v is None else D(repr(round(v, 8))).normalize() for v in vals]
        s = max([max(-v.as_tuple().exponent, 0) for v in ds if v is not None] + [0])
        return t_dec(38, s) + (ds,)
    if nn_ and all(isinstance(v, bytes) for v in nn_): return t_bin(vals) + (vals,)
    if nn_ and all(isinstance(v, str) and DT_RE.match(v) and ':' in v for v in nn_):
        return convert_column('datetime', '', vals, None)
    return convert_column('nvarchar', '', [None if v is None else str(v) for v in vals], None)

def result_set(names, rows, hints, db):
    cols = []
    for c, name in enumerate(names):
        vals = [r[c] for r in rows]
        tv = next((v for v in vals if isinstance(v, TV)), None)
        col = None
        try:
            if tv is not None: col = convert_column(tv.k, name, [v.raw if isinstance(v, TV) else v for v in vals], db)
            elif name.lower() in hints and kind_of(split_type(hints[name.lower()])[0]):
                b, n, s = split_type(hints[name.lower()])
                k = '%s_%s_%s' % (b, n or 18, s or 0) if b in ('decimal', 'numeric') else b
                col = convert_column(k, name, [None if v is None else raw_text(v) if kind_of(b) == 'str' else v for v in vals], db)
        except Exception: col = None
        if col is None and name.lower() in db.strcols and any(isinstance(v, str) for v in vals) \
                and all(v is None or isinstance(v, str) for v in vals):
            col = convert_column('nvarchar', name, vals, db)      # a text column (they have no converter)
        types = db.coltypes.get(name.lower(), ()) if col is None and all(v is None for v in vals) else ()
        if len(types) == 1 and kind_of(next(iter(types))): col = convert_column(next(iter(types)), name, vals, db)
        if col is None: col = infer_column([raw_text(v.raw) if isinstance(v, TV) else v for v in vals])
        cols.append(col)
    out = bytearray(b'\x81' + struct.pack('<H', len(names)))
    for name, (ti, enc, vals) in zip(names, cols):
        out += struct.pack('<IH', 0, 0x09) + ti + b_varchar('' if '(' in name else name[:128])
    for r in range(len(rows)):
        out += b'\xd1'
        for ti, enc, vals in cols: out += enc(vals[r])
    return bytes(out)

# ------------------------------------------------------------------------------------ sessions

DONE, DONEPROC, DONEINPROC = 0xfd, 0xfe, 0xff
CURCMD = {'SELECT': 0xc1, 'INSERT': 0xc3, 'DELETE': 0xc4, 'UPDATE': 0xc5}

class Out:
    """Token stream of one response. DONE tokens get their 'more' bit when the stream is finished."""
    def __init__(self, inproc):
        self.parts, self.inproc = [], inproc
    def add(self, b):
        self.parts.append(b)
    def done(self, status, cmd=0, count=0):
        self.parts.append([status, cmd, count])
    def error(self, e, server='stand-in'):
        log('  error %d: %s' % (e.num, e.msg))
        body = struct.pack('<iBB', e.num, e.state, e.cls) + us_varchar(e.msg) + b_varchar(server) + b_varchar('') + struct.pack('<i', 1)
        self.add(b'\xaa' + struct.pack('<H', len(body)) + body)
        self.done(0x02)
    def bytes(self, final=None):
        if final: self.parts.append(final)
        dones = [i for i, p in enumerate(self.parts) if isinstance(p, list)]
        out = bytearray()
        for i, p in enumerate(self.parts):
            if isinstance(p, list):
                tok = p[3] if len(p) > 3 else (DONEINPROC if self.inproc else DONE)
                st = p[0] | (0x01 if i != dones[-1] else 0)
                out += bytes([tok]) + struct.pack('<HHQ', st, p[1], p[2])
            else: out += p
        return bytes(out)

def envchange(typ, new, old):
    body = bytes([typ]) + new + old
    return b'\xe3' + struct.pack('<H', len(body)) + body

class Session:
    def __init__(self, db):
        self.db = db
        self.vars, self.strvars, self.numvars = {}, set(), {}     # numvars: numeric variables' declared types
        self.tablevars = set()     # table variables of the batch (temporary tables "#@name")
        self.trans = []            # open transaction descriptors (savepoint names), innermost last
    def close(self):
        while self.trans: self.tran('rollback', None, Out(False))

    # --- transactions: each one is a SQLite savepoint on the database's one connection
    def tran(self, op, name, out):
        c = self.db.conn
        if op == 'begin':
            if self.trans:
                self.trans.append(self.trans[-1])
                return
            desc = self.db.server.next_desc()
            c.execute('SAVEPOINT t%d' % desc)
            self.trans.append(desc)
            self.db.owner = self.db.owner or self
            out.add(envchange(8, b'\x08' + struct.pack('<Q', desc), b'\x00'))
        elif op == 'save': c.execute('SAVEPOINT "s_%s"' % (name or '').replace('"', ''))
        elif not self.trans:
            raise SqlError(3902 if op == 'commit' else 3903, 'The %s TRANSACTION request has no corresponding BEGIN TRANSACTION.' % op.upper())
        elif op == 'rollback' and name and not name.startswith('@'):
            try: c.execute('ROLLBACK TO "s_%s"' % name.replace('"', ''))
            except sqlite3.Error:
                raise SqlError(6401, 'Cannot roll back %s. No transaction or savepoint of that name was found.' % name)
        else:
            desc = self.trans[-1]
            if op == 'commit' and len(self.trans) > 1:
                self.trans.pop()
                return
            try:
                if op == 'rollback': c.execute('ROLLBACK TO t%d' % desc)
                c.execute('RELEASE t%d' % desc)
            except sqlite3.Error: pass
            self.trans = []
            if self.db.owner is self:
                self.db.owner = None
                self.db.turn.notify_all()
            out.add(envchange(9 if op == 'commit' else 10, b'\x00', b'\x08' + struct.pack('<Q', desc)))
    def declare(self, name, ty):
        base = split_type(ty)[0]
        if base in STRS: self.strvars.add(name)
        elif base in INTS or base in DECS or base == 'bit': self.numvars[name] = ty
    def typed(self, name, v):
        """A value set to a numeric variable takes its declared type (a decimal column's value comes back as text)."""
        ty = self.numvars.get(name)
        if ty is None or v is None or isinstance(v, bytes): return v
        try: return f_convert(ty, v)
        except (SqlError, ValueError, decimal.InvalidOperation): return v
    def params(self):
        return {k: to_sqlite(v) for k, v in self.vars.items()}
    def sqlite(self, sql, rw=None):
        self.db.fn_error = None
        try:
            cur = self.db.conn.cursor()
            cur.execute(sql, self.params())
            return cur
        except sqlite3.Error as e: raise self.map_error(e, sql)
    def map_error(self, e, sql):
        m = str(e)
        if self.db.fn_error: return self.db.fn_error
        for pat, num, fmt in ((r'no such table: (?:main\.)?(.*)', 208, "Invalid object name '%s'."),
                              (r'no such column: (.*)', 207, "Invalid column name '%s'."),
                              (r'table \S+ has no column named (.*)', 207, "Invalid column name '%s'."),
                              (r'no such function: (.*)', 195, "'%s' is not a recognized built-in function name."),
                              (r'near "(.*)": syntax error', 102, "Incorrect syntax near '%s'."),
                              (r'(?:UNIQUE|PRIMARY KEY) constraint failed: (.*)', 2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key (%s)."),
                              (r'NOT NULL constraint failed: (.*)', 515, "Cannot insert the value NULL into column '%s'; column does not allow nulls."),
                              (r'(?:table|index) (.*) already exists', 2714, "There is already an object named '%s' in the database."),
                              (r'You did not supply a value for binding parameter :?(.*)\.', 137, "Must declare the scalar variable \"@%s\".")):
            mm = re.match(pat, m)
            if mm: return SqlError(num, fmt % mm[1].strip())
        return SqlError(50000, 'SQLite: %s (in: %s)' % (m, sql[:200]))
    def scalar(self, t):
        rw = Rewriter(self)
        cur = self.sqlite('SELECT ' + rw.rewrite(t))
        r = cur.fetchone()
        v = r[0] if r else None
        return raw_text(v.raw) if isinstance(v, TV) else v
    def batch(self, sql, out):
        log('%s> %s %s' % (self.db.name, sql.strip(), self.vars or ''))
        self.tablevars = set()
        m = func_match(sql)
        if m: return self.create_function(sql) if m[1].upper() == 'FUNCTION' else self.create_procedure(sql)
        t = tokenize(sql)
        nodes, i = [], skip_semis(t, 0)
        while i < len(t):
            node, i = parse_stmt(t, i)
            nodes.append(node)
            i = skip_semis(t, i)
        try:
            for n in nodes: self.run(n, out)
        except Return: pass
    def create_function(self, sql):
        """CREATE FUNCTION name (@p type, ...) RETURNS type AS <body>: a scalar function on this connection; a call
        runs the body (DECLARE/SET/SELECT @v/IF/BEGIN..END/RETURN expr) in a session of its own with the arguments."""
        t = Rewriter(self).names(tokenize(sql))
        name, e = t[2][1], match_paren(t, 3)
        params = [(it[0][1].lower()[1:], ' '.join(y[1] for y in it[1:])) for it in split_commas(t[4:e]) if it]
        j, nodes = next(q for q in range(e, len(t)) if W(t[q]) == 'AS') + 1, []
        rtype = ''.join(y[1] for y in t[e + 2:j - 1]) if W(t[e + 1]) == 'RETURNS' else 'sql_variant'
        while j < len(t):
            node, j = parse_stmt(t, j)
            nodes.append(node)
            j = skip_semis(t, j)
        db = self.db
        def call(*args):
            s = Session(db)
            for (p, ty), a in zip(params, args):
                s.vars[p] = a
                s.declare(p, ty)
            try:
                for n in nodes: s.run(n, Out(False))
            except Return as r:
                v = r.args[0] if r.args else None
                try: return f_convert(rtype, v) if v is not None and split_type(rtype)[0] in set(INTS) | DECS | {'bit'} else v
                except (SqlError, ValueError, decimal.InvalidOperation): return v
            except Exception as ex:
                db.fn_error = ex if isinstance(ex, SqlError) else internal(ex)
                raise
        db.conn.create_function(name, len(params), call)
        db.functypes[name.lower()] = rtype
        db.conn.execute("INSERT OR REPLACE INTO sys_modules VALUES (?, 'FN')", (name,))
    def create_procedure(self, sql):
        """CREATE PROC[EDURE] name [(]@p type [= default] [OUTPUT], ...[)] AS <body>: kept by the database and run
        by EXEC (in a batch or sp_executesql) or an RPC call, in a variable scope of its own on the caller's session."""
        t = Rewriter(self).names(tokenize(sql))
        name = t[2][1]
        e = next(q for q in range(3, len(t)) if W(t[q]) == 'AS')
        head = t[4:e - 1] if e > 3 and O(t[3], '(') and O(t[e - 1], ')') else t[3:e]
        params = []
        for it in split_commas(head):
            if not it: continue
            out_ = bool(it) and W(it[-1]) in ('OUTPUT', 'OUT')
            it = [y for y in it if W(y) not in ('OUTPUT', 'OUT', 'READONLY')]
            eq = next((q for q, y in enumerate(it) if O(y, '=')), None)
            ty = ' '.join(y[1] for y in it[1:eq]).replace(' (', '(').replace('( ', '(').replace(' )', ')').replace(' ,', ',')
            params.append((it[0][1].lower()[1:], ty, it[eq + 1:] if eq is not None else None, out_))
        j, nodes = skip_semis(t, e + 1), []
        while j < len(t):
            node, j = parse_stmt(t, j)
            nodes.append(node)
            j = skip_semis(t, j)
        self.db.procs[name.lower()] = (params, nodes)
        self.db.conn.execute("INSERT OR REPLACE INTO sys_modules VALUES (?, 'P')", (name,))
    def call_procedure(self, name, args, out):
        """Run a procedure: args maps a parameter name (or its position) to a value; returns (return code, the
        parameters' final values). Result sets go to out."""
        params, nodes = self.db.procs[name.lower()]
        saved, s = (self.vars, self.strvars, self.numvars), self
        self.vars, self.strvars, self.numvars = {}, set(), {}
        try: return self.run_procedure(name, params, nodes, args, out)
        finally: self.vars, self.strvars, self.numvars = saved
    def run_procedure(self, name, params, nodes, args, out):
        s = self
        for k, (p, ty, default, _) in enumerate(params):
            if p in args: v = args[p]
            elif k in args: v = args[k]
            elif default is not None: v = s.scalar(default)
            else: raise SqlError(201, "Procedure or function '%s' expects parameter '@%s', which was not supplied." % (name, p))
            if v is not None and not isinstance(v, (bytes, dt.datetime)):
                try: v = f_convert(ty, v)
                except (SqlError, ValueError, decimal.InvalidOperation): pass
            s.vars[p] = v
            s.declare(p, ty)
        code = 0
        try:
            for n in nodes: s.run(n, out)
        except Return as r: code = r.args[0] if r.args and r.args[0] is not None else 0
        return int(code), {p: s.vars.get(p) for p, _, _, _ in params}
    def exec_statement(self, t, out):
        """EXEC [@ret =] name [@p =] value [OUTPUT], ..."""
        j = 3 if len(t) > 3 and t[1][0] == 'v' and O(t[2], '=') else 1
        if j < len(t) and O(t[j], '('): raise unsupported('EXEC of a string')
        k = j
        while k + 1 < len(t) and (O(t[k + 1], '.') or (O(t[k], '.') and isname(t[k + 1]))): k += 1
        name = t[k][1] if k < len(t) else ''
        if name.lower() not in self.db.procs:
            full = '.'.join(y[1] for y in t[j:k + 1] if isname(y) or O(y, '.')).split(' ')[0]
            raise SqlError(2812, "Could not find stored procedure '%s'." % full.split('..')[-1].replace('dbo.', '', 1))
        params = self.db.procs[name.lower()][0]
        args, outs = {}, {}
        for q, it in enumerate(split_commas(t[k + 1:]) if k + 1 < len(t) else []):
            if not it: continue
            key = q
            if len(it) > 2 and it[0][0] == 'v' and O(it[1], '='): key, it = it[0][1].lower()[1:], it[2:]
            if W(it[-1]) in ('OUTPUT', 'OUT'):
                it = it[:-1]
                pn = key if isinstance(key, str) else params[key][0] if key < len(params) else None
                if it and it[0][0] == 'v' and pn: outs[pn] = it[0][1].lower()[1:]
            if len(it) == 1 and W(it[0]) == 'DEFAULT': continue
            args[key] = self.scalar(it)
        code, vals = self.call_procedure(name, args, out)
        for pn, var in outs.items(): self.vars[var] = vals.get(pn)
        if j == 3: self.vars[t[1][1].lower()[1:]] = code
    def run(self, node, out):
        if node[0] == 'if':
            c = self.scalar([('w', 'CASE'), ('w', 'WHEN')] + node[1] + [('w', 'THEN'), ('n', '1'), ('w', 'ELSE'), ('n', '0'), ('w', 'END')])
            branch = node[2] if c else node[3]
            if branch: self.run(branch, out)
        elif node[0] == 'while':
            cond = [('w', 'CASE'), ('w', 'WHEN')] + node[1] + [('w', 'THEN'), ('n', '1'), ('w', 'ELSE'), ('n', '0'), ('w', 'END')]
            while self.scalar(cond):
                try: self.run(node[2], out)
                except Break: break
                except Continue: pass
        elif node[0] == 'break': raise Break()
        elif node[0] == 'continue': raise Continue()
        elif node[0] == 'block':
            for n in node[1]: self.run(n, out)
        elif node[0] == 'tran':
            self.tran(node[1], node[2], out)
            out.done(0)
        else: self.statement(node[1], node[2], out)
    def statement(self, first, t, out):
        if self.tablevars: t = [('w', '#' + x[1].lower()) if x[0] == 'v' and x[1].lower() in self.tablevars else x for x in t]
        w1 = W(t[1]) if len(t) > 1 else None
        if first == 'SET':
            if len(t) > 2 and t[1][0] == 'v' and O(t[2], '='): self.vars[t[1][1].lower()[1:]] = self.typed(t[1][1].lower()[1:], self.scalar(t[3:]))
            return
        if first == 'DECLARE':
            for item in split_commas(t[1:]):
                if not item or item[0][0] != 'v': raise SqlError(102, "Incorrect syntax near 'DECLARE'.")
                name = item[0][1].lower()[1:]
                if len(item) > 1 and W(item[1]) == 'TABLE':       # a table variable: a temporary table "#@name"
                    self.sqlite('DROP TABLE IF EXISTS temp."#%s"' % item[0][1].lower())
                    self.create_table([('w', 'CREATE'), ('w', 'TABLE'), ('w', '#' + item[0][1].lower())] + item[2:], out)
                    self.tablevars.add(item[0][1].lower())
                    continue
                eq = next((q for q, y in enumerate(item) if O(y, '=')), None)
                ty = ' '.join(y[1] for y in item[1:eq])
                self.declare(name, ty or 'int')
                self.vars[name] = self.typed(name, self.scalar(item[eq + 1:])) if eq else None
            return
        if first in ('EXEC', 'EXECUTE'): return self.exec_statement(t, out)
        if first == 'DROP' and W(t[1]) in ('PROC', 'PROCEDURE'):
            self.db.procs.pop(t[-1][1].lower(), None)
            self.db.conn.execute("DELETE FROM sys_modules WHERE name = ? AND type = 'P'", (t[-1][1],))
            return
        if first in ('PRINT', 'USE', 'GO'): return
        if first == 'RETURN': raise Return(self.scalar(t[1:])) if len(t) > 1 else Return()
        if first == 'RAISERROR':
            args = split_commas(t[2:match_paren(t, 1)])
            raise SqlError(50000, args[0][0][1] if args[0] and args[0][0][0] == 's' else 'error',
                           cls=int(args[1][0][1]) if len(args) > 1 and args[1] else 16)
        if first in ('MERGE', 'GO'): raise unsupported(first)
        rw = Rewriter(self)
        t = rw.names(t)
        if first == 'CREATE':
            u = [W(y) for y in t[1:4]]
            if u[0] == 'TABLE': return self.create_table(t, out)
            if 'INDEX' in u:
                k = u.index('INDEX') + 1
                uniq = 'UNIQUE ' if 'UNIQUE' in u[:k] else ''
                on = next(q for q, y in enumerate(t) if W(y) == 'ON')
                cols = t[on + 3:match_paren(t, on + 2)]
                sql = 'CREATE %sINDEX IF NOT EXISTS "%s_%s" ON "%s" (%s)' % (uniq, t[on + 1][1], t[k + 1][1], t[on + 1][1], render(cols))
                self.sqlite(sql)
                return
            if u[0] != 'VIEW': raise unsupported('CREATE ' + (u[0] or ''))
        if first == 'ALTER':
            if w1 == 'TABLE' and W(t[3]) == 'ADD' and (W(t[4]) in ('CONSTRAINT', 'PRIMARY', 'UNIQUE', 'FOREIGN', 'CHECK', 'DEFAULT')):
                return
            if w1 == 'TABLE' and W(t[3]) == 'ADD':
                for item in split_commas(t[4:]):
                    self.sqlite('ALTER TABLE "%s" ADD COLUMN %s' % (t[2][1], self.column_def(item, rw)[0]))
                self.db.refresh()
                return
            raise unsupported('ALTER ' + (w1 or ''))
        if first == 'INSERT':
            k = next((q for q, y in enumerate(t) if W(y) == 'OUTPUT'), None)
            if k is not None: return self.insert_output(t, k, rw, out)
        if first == 'TRUNCATE': t = [('w', 'DELETE'), ('w', 'FROM')] + t[2:]
        if first == 'DROP' and w1 == 'INDEX':
            on = next((q for q, y in enumerate(t) if W(y) == 'ON'), None)
            t = t[:2] + ([('w', 'IF'), ('w', 'EXISTS'), ('i', t[on + 1][1] + '_' + t[2][1])] if on else t[2:])
        # SELECT @v = expr, ... [FROM ...]: assign the last row's values
        if first == 'SELECT' and len(t) > 2 and t[1][0] == 'v' and O(t[2], '='):
            items, depth, start, cut = [], 0, 1, len(t)
            for q in range(1, len(t)):
                y = t[q]
                if y[0] == 'o' and y[1] in '()': depth += 1 if y[1] == '(' else -1
                if depth == 0 and (O(y, ',') or W(y) in ('FROM', 'WHERE', 'ORDER', 'GROUP')):
                    items.append(t[start:q])
                    start = q + 1
                    if not O(y, ','):
                        cut = q
                        break
            else: items.append(t[start:])
            names = [it[0][1].lower()[1:] for it in items]
            sel = [('w', 'SELECT')]
            for it in items: sel += it[2:] + [('o', ',')]
            cur = self.sqlite(rw.rewrite(sel[:-1] + t[cut:]))
            rows = cur.fetchall()
            if rows:
                for n, v in zip(names, rows[-1]): self.vars[n] = self.typed(n, raw_text(v.raw) if isinstance(v, TV) else v)
            return
        if first == 'DELETE' and w1 == 'TOP':              # DELETE TOP (n) [FROM] t WHERE ...
            e = match_paren(t, 2) + 1 if O(t[2], '(') else 3
            lim, k = t[2:e], e + (W(t[e]) == 'FROM')
            t = [('w', 'DELETE'), ('w', 'FROM'), t[k], ('w', 'WHERE'), ('w', 'rowid'), ('w', 'IN'), ('o', '('), ('w', 'SELECT'),
                 ('w', 'rowid'), ('w', 'FROM')] + t[k:] + [('w', 'LIMIT')] + lim + [('o', ')')]
        if first == 'SELECT':                              # SELECT ... INTO t FROM ...
            depth = 0
            for k, y in enumerate(t):
                depth += O(y, '(') - O(y, ')')
                if depth == 0 and W(y) == 'INTO':
                    name = t[k + 1][1]
                    self.sqlite('CREATE %sTABLE "%s" AS %s' % ('TEMP ' if name[0] == '#' else '', name, rw.rewrite(t[:k] + t[k + 2:])))
                    out.done(0x10, 0xc1, self.sqlite('SELECT count(*) FROM "%s"' % name).fetchone()[0])
                    return self.db.refresh()
        sql = rw.rewrite(t)
        cur = self.sqlite(sql)
        if cur.description:
            try: rows = cur.fetchall()
            except sqlite3.Error as e: raise self.map_error(e, sql)
            out.add(result_set([d[0] for d in cur.description], rows, rw.hints, self.db))
            out.done(0x10, 0xc1, len(rows))
        elif first in CURCMD: out.done(0x10, CURCMD[first], max(cur.rowcount, 0))
        if first in ('CREATE', 'DROP'): self.db.refresh()
    def insert_output(self, t, k, rw, out):
        """INSERT ... OUTPUT inserted.col, ... [INTO target [(cols)]] VALUES/SELECT ... (EF6's insert of a non-int
        identity key): the insert, then the new rows' columns into the target, or as a result set."""
        e = k + 1
        while e < len(t) and W(t[e]) not in ('INTO', 'VALUES', 'SELECT', 'DEFAULT'): e += 1
        cols = [it[-1][1] for it in split_commas(t[k + 1:e])]
        target, tcols, j = None, '', e
        if e < len(t) and W(t[e]) == 'INTO':
            target, j = t[e + 1], e + 2
            if j < len(t) and O(t[j], '('):
                q = match_paren(t, j)
                tcols, j = '(%s)' % render(t[j + 1:q]), q + 1
        ins = t[:k] + t[j:]
        tab = (ins[2] if W(ins[1]) == 'INTO' else ins[1])[1]
        before = self.sqlite('SELECT ifnull(max(rowid), 0) FROM "%s"' % tab).fetchone()[0]
        n = max(self.sqlite(rw.rewrite(ins)).rowcount, 0)
        sel = 'SELECT %s FROM "%s" WHERE rowid > %d ORDER BY rowid' % (', '.join('"%s"' % c for c in cols), tab, before)
        if target is not None:
            self.sqlite('INSERT INTO %s %s %s' % (render([target]), tcols, sel))
            out.done(0x10, 0xc3, n)
        else:
            cur = self.sqlite(sel)
            rows = cur.fetchall()
            out.add(result_set([d[0] for d in cur.description], rows, {}, self.db))
            out.done(0x10, 0xc1, len(rows))
    def column_def(self, item, rw):
        """T-SQL column definition -> (SQLite column definition, is identity, is primary key)."""
        name, j = item[0][1], 1
        if len(item) > 2 and W(item[1]) == 'AS':      # a computed column: SQLite's generated column
            return '"%s" AS (%s)' % (name, rw.rewrite(item[2:])), None, False
        ty = item[1][1].lower() if len(item) > 1 else 'int'
        j = 2
        args = []
        if j < len(item) and O(item[j], '('):
            e = match_paren(item, j)
            args = [y[1] for y in item[j + 1:e] if not O(y, ',')]
            j = e + 1
        if ty in ('decimal', 'numeric'):
            p, s = (args + ['18', '0'])[:2] if args else ('18', '0')
            sty = '%s_%s_%s' % (ty, p, s)
            register_converter(sty)
        else: sty = {'timestamp': 'rowversion', 'sysname': 'nvarchar', 'xml': 'ntext'}.get(ty, ty)
        ident = pk = False
        extra = []
        while j < len(item):
            u = W(item[j])
            if u == 'IDENTITY':
                ident = True
                j = match_paren(item, j + 1) + 1 if j + 1 < len(item) and O(item[j + 1], '(') else j + 1
            elif u == 'NOT' and W(item[j + 1]) == 'NULL':
                extra.append('NOT NULL')
                j += 2
            elif u == 'PRIMARY':
                pk = True
                j += 2
            elif u == 'UNIQUE':
                extra.append('UNIQUE')
                j += 1
            elif u == 'DEFAULT':
                if O(item[j + 1], '('): e = match_paren(item, j + 1)
                else: e = j + 2 if O(item[j + 1], '-') else j + 1
                extra.append('DEFAULT (%s)' % rw.rewrite(item[j + 1:e + 1]))
                j = e + 1
            elif u in ('CONSTRAINT', 'COLLATE'): j += 2
            elif u in ('REFERENCES', 'CHECK', 'FOREIGN'): break
            else: j += 1
        if ident and ty == 'int': return '"%s" INTEGER PRIMARY KEY AUTOINCREMENT' % name, 'rowid', True
        if ident:             # other identity types keep their type; a trigger gives them the rowid
            return '"%s" %s %s' % (name, sty, ' '.join(e for e in extra if e != 'NOT NULL')), 'trigger', pk
        if sty in STRS or sty == 'uniqueidentifier': extra.append('COLLATE TSQL')
        if sty in DATES: sty, extra = sty + ' text', extra + ['COLLATE TSQLDT']      # text affinity: '20261213' stays a string
        return '"%s" %s %s' % (name, sty, ' '.join(extra)), None, pk
    def create_table(self, t, out):
        name = t[2][1]
        if not O(t[3], '('): raise SqlError(102, "Incorrect syntax near '%s'." % t[3][1])
        items = split_commas(t[4:match_paren(t, 3)])
        cols, cons, ident, pkcols, trig, dts, rv = [], [], None, None, None, [], None
        rw = Rewriter(self)
        for item in items:
            u = W(item[0])
            if u == 'CONSTRAINT': item, u = item[2:], W(item[2])
            if u in ('PRIMARY', 'UNIQUE'):
                k = next(q for q, y in enumerate(item) if O(y, '('))
                names = [y[1] for y in item[k + 1:match_paren(item, k)] if isname(y) and W(y) not in ('ASC', 'DESC')]
                if u == 'PRIMARY': pkcols = names
                else: cons.append('UNIQUE (%s)' % ', '.join('"%s"' % n for n in names))
                continue
            if u in ('FOREIGN', 'CHECK', 'INDEX', 'PERIOD'): continue
            d, isid, pk = self.column_def(item, rw)
            if isid == 'rowid': ident = item[0][1]
            elif pk: pkcols = pkcols or [item[0][1]]
            if isid == 'trigger': trig = item[0][1]
            if ' rowversion ' in d: rv = item[0][1]
            ty = split_type(item[1][1])[0] if len(item) > 1 and isname(item[1]) else None
            if ty in DATES: dts.append('"%s" = _dtnorm("%s", \'%s\')' % (item[0][1], item[0][1], ty))
            cols.append(d)
        if pkcols and not (ident and [c.lower() for c in pkcols] == [ident.lower()]):
            cons.append(('UNIQUE (%s)' if ident else 'PRIMARY KEY (%s)') % ', '.join('"%s"' % n for n in pkcols))
        temp = 'TEMP ' if name.startswith('#') else ''
        self.sqlite('CREATE %sTABLE "%s" (%s)' % (temp, name, ', '.join(cols + cons)))
        if trig:
            self.sqlite('CREATE %sTRIGGER "%s_identity" AFTER INSERT ON "%s" WHEN NEW."%s" IS NULL BEGIN UPDATE "%s" SET "%s" = NEW.rowid '
                        'WHERE rowid = NEW.rowid; END' % (temp, name, name, trig, name, trig))
        for ev in (['INSERT', 'UPDATE OF ' + ', '.join(d.split(' = ')[0] for d in dts)] if dts else []):   # dates given as text -> stored form
            self.sqlite('CREATE %sTRIGGER "%s_%s_dates" AFTER %s ON "%s" BEGIN UPDATE "%s" SET %s WHERE rowid = NEW.rowid; END'
                        % (temp, name, ev[:6], ev, name, name, ', '.join(dts)))
        for ev in (['INSERT', 'UPDATE'] if rv else []):     # SQL Server gives a timestamp/rowversion column a new value on each write
            self.sqlite('CREATE %sTRIGGER "%s_%s_rowversion" AFTER %s ON "%s" BEGIN UPDATE "%s" SET "%s" = _rowversion() WHERE rowid = NEW.rowid; END'
                        % (temp, name, ev, ev, name, name, rv))
        self.db.refresh()

# ------------------------------------------------------------------------------------------- TDS

PROCS = {1: 'sp_cursor', 2: 'sp_cursoropen', 10: 'sp_executesql', 11: 'sp_prepare', 12: 'sp_execute',
         13: 'sp_prepexec', 15: 'sp_unprepare'}
CODEPAGES = {0x0804: 'gbk', 0x1004: 'gbk', 0x0404: 'big5', 0x0c04: 'big5', 0x0411: 'cp932', 0x0412: 'cp949'}

class Reader:
    def __init__(self, b, i=0):
        self.b, self.i = b, i
    def take(self, n):
        v = self.b[self.i:self.i + n]
        self.i += n
        return v
    def u8(self): return self.take(1)[0]
    def un(self, fmt): return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]
    def plp(self):
        total = self.un('<Q')
        if total == 0xffffffffffffffff: return None
        out = b''
        while True:
            n = self.un('<I')
            if n == 0: return out
            out += self.take(n)

def time_value(b, scale):
    return dt.timedelta(microseconds=int.from_bytes(b, 'little') * 10 ** (6 - scale)) if scale <= 6 else \
        dt.timedelta(microseconds=int.from_bytes(b, 'little') // 10 ** (scale - 6))

def read_param(r):
    """One RPC parameter: (name, value, is_string)."""
    name = r.take(r.u8() * 2).decode('utf-16-le').lower().lstrip('@')
    r.u8()                                      # status flags
    ty = r.u8()
    fixed = {0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x3a: 4, 0x3b: 4, 0x3c: 8, 0x3d: 8, 0x3e: 8, 0x7a: 4, 0x7f: 8}
    if ty in fixed:
        n = fixed[ty]
        data = r.take(n)
        ty = {0x30: 0x26, 0x34: 0x26, 0x38: 0x26, 0x7f: 0x26, 0x32: 0x68, 0x3a: 0x6f, 0x3d: 0x6f, 0x3b: 0x6d, 0x3e: 0x6d,
              0x3c: 0x6e, 0x7a: 0x6e}[ty]
        scale = 0
    elif ty in (0x24, 0x26, 0x68, 0x6d, 0x6e, 0x6f, 0x6a, 0x6c, 0x28, 0x29, 0x2a, 0x2b):
        scale = 0
        if ty in (0x6a, 0x6c):
            r.u8()
            r.u8()
            scale = r.u8()
        elif ty in (0x29, 0x2a, 0x2b): scale = r.u8()
        elif ty != 0x28: r.u8()
        n = r.u8()
        if n == 0: return name, None, False
        data = r.take(n)
    elif ty in (0xa5, 0xa7, 0xad, 0xaf, 0xe7, 0xef):
        maxlen = r.un('<H')
        coll = r.take(5) if ty in (0xa7, 0xaf, 0xe7, 0xef) else None
        if maxlen == 0xffff: data = r.plp()
        else:
            n = r.un('<H')
            data = None if n == 0xffff else r.take(n)
        isstr = coll is not None
        if data is None: return name, None, isstr
        if ty in (0xe7, 0xef): return name, data.decode('utf-16-le'), True
        if isstr:
            return name, data.decode(CODEPAGES.get(struct.unpack('<I', coll[:4])[0] & 0xfffff, 'cp1252'), 'replace'), True
        return name, data, False
    elif ty in (0x22, 0x23, 0x63):
        r.un('<I')
        coll = r.take(5) if ty != 0x22 else None
        n = r.un('<I')
        if n == 0xffffffff: return name, None, ty != 0x22
        data = r.take(n)
        if ty == 0x22: return name, data, False
        return name, data.decode('utf-16-le' if ty == 0x63 else CODEPAGES.get(struct.unpack('<I', coll[:4])[0] & 0xfffff, 'cp1252'), 'replace'), True
    else: raise unsupported('parameter type 0x%02x' % ty)
    n = len(data)
    if ty == 0x26: v = data[0] if n == 1 else int.from_bytes(data, 'little', signed=True)
    elif ty == 0x68: v = 1 if data[0] else 0
    elif ty == 0x6d: v = struct.unpack('<f' if n == 4 else '<d', data)[0]
    elif ty == 0x6e:
        v = D(struct.unpack('<i', data)[0] if n == 4 else (struct.unpack('<i', data[:4])[0] << 32) | struct.unpack('<I', data[4:])[0]) / 10000
    elif ty == 0x6f:
        if n == 4:
            days, mins = struct.unpack('<HH', data)
            v = DT0 + dt.timedelta(days=days, minutes=mins)
        else:
            days, ticks = struct.unpack('<iI', data)
            v = DT0 + dt.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
    elif ty in (0x6a, 0x6c): v = D(int.from_bytes(data[1:], 'little')).scaleb(-scale) * (1 if data[0] else -1)
    elif ty == 0x24: v = uuid.UUID(bytes_le=bytes(data))
    elif ty == 0x28: v = dt.date.fromordinal(int.from_bytes(data, 'little') + 1)
    elif ty == 0x29: v = (DT0 + time_value(data, scale)).time()
    else:                                       # datetime2, datetimeoffset (taken as given)
        tl = {0x2a: n - 3, 0x2b: n - 5}[ty]
        v = dt.datetime.combine(dt.date.fromordinal(int.from_bytes(data[tl:tl + 3], 'little') + 1), dt.time()) + time_value(data[:tl], scale)
    return name, v, False

class Server:
    def __init__(self, db_root, data_dir):
        self.db_root, self.data_dir = db_root, data_dir
        self.folders = {}         # lower-case name -> its folders (names differing in case only are merged); first root wins
        for root in reversed(db_root.split(os.pathsep)):
            found = {}
            for n in sorted(os.listdir(root)) if os.path.isdir(root) else []:
                if os.path.isdir(os.path.join(root, n)): found.setdefault(n.lower(), []).append(os.path.join(root, n))
            self.folders.update(found)
        self.dbs, self.lock, self.desc = {}, threading.Lock(), 0
    def next_desc(self):
        with self.lock:
            self.desc += 1
            return self.desc
    def database(self, name):
        key = name.lower()
        with self.lock:
            if key not in self.dbs:
                if key not in self.folders and key != 'master': return None
                folders = self.folders.get(key, [])
                db = self.dbs[key] = Database(self, os.path.basename(folders[0]) if folders else 'master', folders)
                for e in db.errors: print(e, file=sys.stderr, flush=True)
            return self.dbs[key]

class Connection:
    def __init__(self, server, sock, spid):
        self.srv, self.sock, self.spid = server, sock, spid
        self.pktsize, self.pktid = 4096, 1
        self.session = None
    def recvn(self, n):
        b = b''
        while len(b) < n:
            c = self.sock.recv(n - len(b))
            if not c: return None
            b += c
        return b
    def recv_msg(self):
        data, status = b'', 0
        while True:
            h = self.recvn(8)
            if h is None: return None
            typ, status, ln = h[0], h[1], struct.unpack('>H', h[2:4])[0]
            body = self.recvn(ln - 8) if ln > 8 else b''
            if body is None: return None
            data += body
            if status & 1: return typ, status, data
    def send(self, payload, typ=4):
        size = self.pktsize - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        out = bytearray()
        for i, c in enumerate(chunks):
            out += struct.pack('>BBHHBB', typ, 1 if i == len(chunks) - 1 else 0, len(c) + 8, self.spid, self.pktid & 0xff, 0) + c
            self.pktid += 1
        self.sock.sendall(out)
    def serve(self):
        try:
            while True:
                m = self.recv_msg()
                if m is None: break
                typ, status, data = m
                if typ == 0x12: self.send(self.prelogin())
                elif typ == 0x10:
                    if not self.login(data): break
                elif typ == 0x06: self.send(bytes([DONE]) + struct.pack('<HHQ', 0x20, 0, 0))
                elif self.session is None: break
                else:
                    if status & 0x08 and self.session.trans:          # reset connection
                        with self.session.db.lock: self.session.close()
                    self.request(typ, data)
        except (ConnectionError, OSError): pass
        finally:
            if self.session:
                with self.session.db.lock: self.session.close()
            self.sock.close()
    def prelogin(self):
        opts = [(0, bytes([10, 50, 6, 64, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        head, body, off = b'', b'', 5 * len(opts) + 1
        for tok, val in opts:
            head += struct.pack('>BHH', tok, off, len(val))
            body += val
            off += len(val)
        return head + b'\xff' + body
    def login(self, data):
        size = struct.unpack('<I', data[8:12])[0]
        ib, cch = struct.unpack('<HH', data[68:72])
        name = data[ib:ib + 2 * cch].decode('utf-16-le') or 'master'
        db = self.srv.database(name)
        out = Out(False)
        if db is None:
            out.error(SqlError(4060, 'Cannot open database "%s" requested by the login. The login failed.' % name, cls=11))
            self.send(out.bytes())
            return False
        self.session = Session(db)
        self.pktsize = size if 512 <= size <= 32767 else 4096
        out.add(envchange(1, b_varchar(db.name), b_varchar('master')))
        out.add(envchange(7, b'\x05' + COLL, b'\x00'))
        out.add(envchange(2, b_varchar('us_english'), b'\x00'))
        body = b'\x01' + b'\x74\x00\x00\x04' + b_varchar('Microsoft SQL Server') + bytes([10, 50, 6, 64])
        out.add(b'\xad' + struct.pack('<H', len(body)) + body)
        out.add(envchange(4, b_varchar(str(self.pktsize)), b_varchar('4096')))
        out.done(0)
        self.send(out.bytes())
        return True
    def request(self, typ, data):
        s = self.session
        hl = struct.unpack('<I', data[:4])[0] if len(data) >= 4 else 0
        if not 4 <= hl <= len(data) or typ not in (1, 3, 0x0e): hl = 0
        out = Out(typ == 3)
        with s.db.lock:
            # another connection's open transaction: wait for its end (3 s at most, then share it)
            end = time.monotonic() + 3
            while s.db.owner not in (None, s) and time.monotonic() < end: s.db.turn.wait(end - time.monotonic())
            try:
                if typ == 1:
                    s.vars, s.strvars, s.numvars = {}, set(), {}
                    s.batch(data[hl:].decode('utf-16-le'), out)
                elif typ == 3:
                    self.rpc(Reader(data, hl), out)
                    return
                elif typ == 0x0e: self.tm(Reader(data, hl), out)
                else: raise unsupported('TDS message type %d' % typ)
            except SqlError as e: out.error(e)
            except Exception as e: out.error(internal(e))
            self.send(out.bytes([0, 0, 0, DONE] if not any(isinstance(p, list) for p in out.parts) else None))
    def rpc(self, r, out):
        s = self.session
        n = r.un('<H')
        name = PROCS.get(r.un('<H'), 'sp_%d' % n) if n == 0xffff else r.take(2 * n).decode('utf-16-le')
        r.un('<H')
        params = []
        try:
            proc = re.sub(r'[\[\]]', '', name).split('.')[-1]
            if proc.lower() in s.db.procs: return self.rpc_procedure(proc, r, out)
            if name.lower() != 'sp_executesql': raise SqlError(2812, "Could not find stored procedure '%s'." % name)
            outs = []
            while r.i < len(r.b) and r.b[r.i] not in (0x80, 0xff, 0xfe):
                status = r.b[r.i + 1 + 2 * r.b[r.i]]
                raw = bytes(r.b[r.i + 1:r.i + 1 + 2 * r.b[r.i]]).decode('utf-16-le')
                params.append(read_param(r))
                if status & 1: outs.append((len(params) - 1, params[-1][0], raw))
            s.vars, s.strvars, s.numvars = {}, set(), {}
            for pname, v, isstr in params[2:]:
                s.vars[pname] = v
                if isstr: s.strvars.add(pname)
            s.batch(params[0][1] or '', out)
            out.add(b'\x79' + struct.pack('<i', 0))
            for ordinal, pname, raw in outs:                # OUTPUT parameters of the batch, as an RPC call's
                ti, enc, v = infer_column([to_sqlite(s.vars.get(pname))])
                out.add(b'\xac' + struct.pack('<H', ordinal) + b_varchar('@' + raw.lstrip('@')) + b'\x01' + struct.pack('<IH', 0, 0) + ti + enc(v[0]))
            final = [0, 0, 0, DONEPROC]
        except Exception as e:
            out.error(e if isinstance(e, SqlError) else internal(e))
            final = [0x02, 0, 0, DONEPROC]
        out.inproc = True
        self.send(out.bytes(final))
    def rpc_procedure(self, name, r, out):
        """An RPC call of a procedure created in db/: result sets, return status, OUTPUT parameters' values."""
        args, outs = {}, []
        try:
            while r.i < len(r.b) and r.b[r.i] not in (0x80, 0xff, 0xfe):
                status = r.b[r.i + 1 + 2 * r.b[r.i]]
                raw = bytes(r.b[r.i + 1:r.i + 1 + 2 * r.b[r.i]]).decode('utf-16-le')     # SqlClient matches the name as sent (ordinal)
                pname, v, _ = read_param(r)
                args[pname or len(args)] = v
                if status & 1: outs.append((len(args) - 1, pname, raw))
            self.session.vars, self.session.strvars, self.session.numvars = {}, set(), {}
            code, vals = self.session.call_procedure(name, args, out)
            out.add(b'\x79' + struct.pack('<i', code))
            for ordinal, pname, raw in outs:
                ti, enc, v = infer_column([to_sqlite(vals.get(pname))])
                out.add(b'\xac' + struct.pack('<H', ordinal) + b_varchar('@' + raw.lstrip('@')) + b'\x01' + struct.pack('<IH', 0, 0) + ti + enc(v[0]))
            final = [0, 0, 0, DONEPROC]
        except Exception as e:
            out.error(e if isinstance(e, SqlError) else internal(e))
            final = [0x02, 0, 0, DONEPROC]
        out.inproc = True
        self.send(out.bytes(final))
    def tm(self, r, out):
        req = r.un('<H')
        ops = {5: 'begin', 7: 'commit', 8: 'rollback', 9: 'save'}
        if req not in ops: raise unsupported('transaction manager request %d' % req)
        if req == 5: r.u8()
        name = r.take(r.u8() * 2).decode('utf-16-le') if r.i < len(r.b) else ''
        flags = r.u8() if req in (7, 8) and r.i < len(r.b) else 0
        self.session.tran(ops[req], name or None, out)
        if flags & 1: self.session.tran('begin', None, out)
        out.done(0)

def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description='SQL Server stand-in (TDS on 127.0.0.1, SQLite behind)')
    ap.add_argument('--port', type=int, default=14330)
    ap.add_argument('--db-root', default=os.path.join(here, '..', '..', 'db'), help='folder(s) of database folders, %s-separated' % os.pathsep)
    ap.add_argument('--data-dir')
    ap.add_argument('--check', action='store_true', help='load every db/ folder, print the errors, exit')
    a = ap.parse_args()
    srv = Server(os.pathsep.join(os.path.abspath(r) for r in a.db_root.split(os.pathsep)), a.data_dir)
    if a.check:
        bad = 0
        for key in sorted(srv.folders):
            db = srv.database(key)
            n = db.conn.execute("SELECT count(*) FROM INFORMATION_SCHEMA_TABLES").fetchone()[0]
            print('%s: %d tables, %d errors' % (db.name, n, len(db.errors)))
            bad += len(db.errors)
        sys.exit(1 if bad else 0)
    ls = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    ls.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    ls.bind(('127.0.0.1', a.port))
    ls.listen(64)
    print('READY %d' % ls.getsockname()[1], flush=True)
    spid = 51
    while True:
        sock, _ = ls.accept()
        sock.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
        threading.Thread(target=Connection(srv, sock, spid).serve, daemon=True).start()
        spid = spid + 1 if spid < 30000 else 51

if __name__ == '__main__': main()
