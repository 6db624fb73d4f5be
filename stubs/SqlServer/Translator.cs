// Stands in for SQL Server's T-SQL dialect: rewrites a T-SQL batch into PostgreSQL steps (functions in compat.sql).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    public static class Translator
    {
        private const RegexOptions IgnoreCase = RegexOptions.IgnoreCase;
        private static readonly Regex rxToken = new Regex("\u0001\\d+\u0002|\"[^\"]*\"|@@?\\w+|[A-Za-z_#][\\w$#]*|\\d+(\\.\\d+)?|\\S", RegexOptions.Compiled);
        private static readonly HashSet<string> asStatementStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "INSERT", "UPDATE", "DELETE", "IF", "BEGIN", "DECLARE", "EXEC", "EXECUTE", "PRINT", "RETURN", "WITH" };

        /// <summary>Splits a T-SQL batch into steps of PostgreSQL.</summary>
        public static List<Step> Translate(string sTsql)
        {
            // A batch that begins with a procedure's name calls it, as EXEC does.
            if (Regex.IsMatch(sTsql, @"^\s*[A-Za-z_][\w.]*\s+[^\s(=]") && !Regex.IsMatch(sTsql, @"^\s*(SELECT|INSERT|UPDATE|DELETE|IF|BEGIN|DECLARE|EXEC|EXECUTE|PRINT|RETURN|WITH|SET|CREATE|ALTER|DROP|TRUNCATE|MERGE|WHILE)\b", IgnoreCase))
                sTsql = "EXEC " + sTsql.TrimStart();
            List<string> asLiterals = new List<string>();
            string sMasked = Mask(sTsql.Trim(), asLiterals);
            sMasked = Regex.Replace(sMasked, @"\[([^\]\u0001]+)\]", m => Regex.IsMatch(m.Groups[1].Value, @"^\w+$") ? m.Groups[1].Value : "\"" + m.Groups[1].Value + "\"");
            // SQL Server reads "5AND" as 5 AND; PostgreSQL wants the space.
            sMasked = Regex.Replace(sMasked, @"(?<![\w.])(\d+)(?=[A-Za-z_])", "$1 ");
            return new Parser(sMasked, asLiterals).ParseBlock(false);
        }

        /// <summary>One statement rewritten (no IF/DECLARE handling): what a single T-SQL statement becomes.</summary>
        public static string TranslateStatement(string sTsql)
        {
            List<Step> aoSteps = Translate(sTsql);
            StringBuilder sb = new StringBuilder();
            foreach (Step oStep in aoSteps)
                if (oStep.Sql != null && oStep.Variable == null) sb.Append(sb.Length > 0 ? ";\n" : "").Append(oStep.Sql);
            return sb.ToString();
        }

        private static string Mask(string s, List<string> asLiterals)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\'')
                {
                    int j = i + 1;
                    StringBuilder sbLiteral = new StringBuilder();
                    while (j < s.Length)
                    {
                        if (s[j] == '\'')
                        {
                            if (j + 1 < s.Length && s[j + 1] == '\'') { sbLiteral.Append('\''); j += 2; continue; }
                            break;
                        }
                        sbLiteral.Append(s[j]); j++;
                    }
                    sb.Append('\u0001').Append(asLiterals.Count).Append('\u0002');
                    asLiterals.Add(sbLiteral.ToString());
                    i = j + 1;
                    continue;
                }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    int j = s.IndexOf('\n', i);
                    i = j < 0 ? s.Length : j;
                    continue;
                }
                sb.Append(c == '\u0001' || c == '\u0002' ? ' ' : c);
                i++;
            }
            return sb.ToString();
        }

        private static string Unmask(string s, List<string> asLiterals)
        {
            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => "'" + asLiterals[int.Parse(m.Groups[1].Value)].Replace("'", "''") + "'");
        }

        private sealed class Tok
        {
            public string Text; public int Start; public int End;
            public bool Is(string s) { return string.Equals(Text, s, StringComparison.OrdinalIgnoreCase); }
        }

        private sealed class Parser
        {
            private readonly string sText;
            private readonly List<string> asLiterals;
            private readonly List<Tok> aoToks = new List<Tok>();
            private int iPos;

            public Parser(string sMasked, List<string> rasLiterals)
            {
                sText = sMasked; asLiterals = rasLiterals;
                foreach (Match m in rxToken.Matches(sMasked))
                    aoToks.Add(new Tok { Text = m.Value, Start = m.Index, End = m.Index + m.Length });
            }

            private Tok At(int i) { return i < aoToks.Count ? aoToks[i] : null; }
            private string Text(int iFrom, int iTo) { return iTo <= iFrom ? "" : sText.Substring(aoToks[iFrom].Start, aoToks[iTo - 1].End - aoToks[iFrom].Start); }

            public List<Step> ParseBlock(bool bUntilEnd)
            {
                List<Step> aoSteps = new List<Step>();
                while (iPos < aoToks.Count)
                {
                    Tok t = aoToks[iPos];
                    if (t.Is(";")) { iPos++; continue; }
                    if (t.Is("END")) { iPos++; if (bUntilEnd) break; continue; }
                    if (t.Is("ELSE")) { iPos++; continue; }
                    aoSteps.AddRange(ParseStatement());
                }
                return aoSteps;
            }

            private bool StartsStatement(int i)
            {
                Tok t = At(i);
                if (t == null) return false;
                if (t.Is("SELECT") || t.Is("ELSE") || t.Is("END") || asStatementStart.Contains(t.Text) && !t.Is("WITH")) return true;
                return t.Is("SET") && At(i + 1) != null && At(i + 1).Text.StartsWith("@");
            }

            private List<Step> ParseStatement()
            {
                if (iPos >= aoToks.Count) return new List<Step>();
                Tok t = aoToks[iPos];
                if (t.Is("IF"))
                {
                    iPos++;
                    int iFrom = iPos, iDepth = 0;
                    while (iPos < aoToks.Count && (iDepth > 0 || iPos == iFrom || !StartsStatement(iPos)))
                    {
                        if (aoToks[iPos].Is("(")) iDepth++;
                        else if (aoToks[iPos].Is(")")) iDepth--;
                        iPos++;
                    }
                    Step oIf = new Step { Condition = Rewrite(Text(iFrom, iPos)), Then = ParseStatement(), Else = new List<Step>() };
                    while (iPos < aoToks.Count && aoToks[iPos].Is(";")) iPos++;
                    if (iPos < aoToks.Count && aoToks[iPos].Is("ELSE")) { iPos++; oIf.Else = ParseStatement(); }
                    return new List<Step> { oIf };
                }
                if (t.Is("BEGIN") && !(At(iPos + 1) != null && (At(iPos + 1).Is("TRAN") || At(iPos + 1).Is("TRANSACTION"))))
                {
                    iPos++;
                    return ParseBlock(true);
                }
                // A DECLARE gives no step at all: the variable is never created, and any initial
                // value, as in DECLARE @n int = 5, is skipped up to the next ';' or statement
                // start. SQL Server declares and sets it.
                if (t.Is("DECLARE"))
                {
                    iPos++;
                    while (iPos < aoToks.Count && !aoToks[iPos].Is(";") && !StartsStatement(iPos)) iPos++;
                    return new List<Step>();
                }
                if (t.Is("SET") && At(iPos + 1) != null && At(iPos + 1).Text.StartsWith("@"))
                {
                    string sVar = At(iPos + 1).Text.Substring(1);
                    iPos += 3;
                    int iFrom = iPos;
                    SkipStatement("SET");
                    return new List<Step> { new Step { Variable = sVar, Sql = "SELECT " + Rewrite(Text(iFrom, iPos)) } };
                }
                int iStart = iPos;
                SkipStatement(t.Text.ToUpperInvariant());
                string sStmt = Text(iStart, iPos);
                if (iPos < aoToks.Count && aoToks[iPos].Is(";")) iPos++;
                if (sStmt.Trim().Length == 0) return new List<Step>();
                return new List<Step> { new Step { Sql = Rewrite(sStmt) } };
            }

            /// <summary>Moves iPos past one plain statement (T-SQL needs no ';' between statements).</summary>
            private void SkipStatement(string sKind)
            {
                int iDepth = 0, iCase = 0;
                bool bValues = false, bFirstSelectTaken = sKind == "SELECT";
                int iFirst = iPos;
                while (iPos < aoToks.Count)
                {
                    Tok t = aoToks[iPos];
                    if (t.Is("(")) iDepth++;
                    else if (t.Is(")")) iDepth--;
                    else if (iDepth == 0 && iPos > iFirst)
                    {
                        if (t.Is(";")) return;
                        if (t.Is("CASE")) iCase++;
                        else if (t.Is("END")) { if (iCase == 0) return; iCase--; }
                        else if (t.Is("ELSE") && iCase == 0) return;
                        else if (t.Is("VALUES")) bValues = true;
                        else if (t.Is("SELECT"))
                        {
                            Tok tPrev = aoToks[iPos - 1];
                            bool bSetOp = tPrev.Is("UNION") || tPrev.Is("ALL") || tPrev.Is("EXCEPT") || tPrev.Is("INTERSECT");
                            if (!bSetOp)
                            {
                                if ((sKind == "INSERT" || sKind == "WITH") && !bValues && !bFirstSelectTaken) bFirstSelectTaken = true;
                                else return;
                            }
                        }
                        else if (!t.Is("WITH") && !t.Is("ELSE") && !t.Is("END") && StartsStatement(iPos) && !t.Is("SELECT")) return;
                    }
                    else if (iDepth == 0 && t.Is("CASE")) iCase++;
                    iPos++;
                }
            }

            private string Rewrite(string s)
            {
                s = Regex.Replace(s, "(?<![\\w])N(?=\u0001)", "");
                TrimCompared(s);
                s = Regex.Replace(s, @"\bDO\b", "\"do\"", IgnoreCase);
                // A CTE may name itself (... UNION ALL ... JOIN CTE), which PostgreSQL reads only after WITH RECURSIVE; a plain CTE reads the same.
                s = Regex.Replace(s, @"^\s*WITH\s+(?!RECURSIVE\b)", "WITH RECURSIVE ", IgnoreCase);
                // NOLOCK hints are dropped, so reads see PostgreSQL's committed snapshot rather
                // than the uncommitted rows SQL Server may return under NOLOCK.
                s = Regex.Replace(s, @"\bWITH\s*\(\s*NOLOCK\s*\)|\(\s*NOLOCK\s*\)", "", IgnoreCase);
                s = Regex.Replace(s, "\\bAS\\s+\u0001(\\d+)\u0002", m => "AS \"" + asLiterals[int.Parse(m.Groups[1].Value)] + "\"", IgnoreCase);
                s = Regex.Replace(s, @"\b(DATEADD|DATEDIFF|DATEPART)\s*\(\s*(\w+)\s*,", m => m.Groups[1].Value + "('" + m.Groups[2].Value + "',", IgnoreCase);
                s = FullText(s);
                s = AssignAlias(s);
                s = Convert(s);
                s = Regex.Replace(s, @"\bN?VARCHAR\s*\(\s*MAX\s*\)", "text", IgnoreCase);
                s = Regex.Replace(s, @"\bNVARCHAR\b", "varchar", IgnoreCase);
                s = Regex.Replace(s, @"\bNCHAR\b", "char", IgnoreCase);
                // Both datetime and smalldatetime become timestamp, which keeps microseconds; SQL
                // Server rounds datetime to about 3 ms and smalldatetime to the minute.
                s = Regex.Replace(s, @"\b(SMALL)?DATETIME\b", "timestamp", IgnoreCase);
                s = Top(s);
                s = UnionOrderBy(s);
                s = Regex.Replace(s, @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", IgnoreCase);
                Match mu = Regex.Match(s, @"^\s*UPDATE\s+(\w+)\s+SET\b.*?(\bFROM\s+(\w+)\s*)(WHERE\b|$)", IgnoreCase | RegexOptions.Singleline);
                if (mu.Success && string.Equals(mu.Groups[1].Value, mu.Groups[3].Value, StringComparison.OrdinalIgnoreCase))
                    s = s.Remove(mu.Groups[2].Index, mu.Groups[2].Length);
                s = Apply(s);
                s = Exec(s);
                return Unmask(s, asLiterals);
            }

            private static int Close(string s, int iOpen)
            {
                int iDepth = 0;
                for (int i = iOpen; i < s.Length; i++)
                {
                    if (s[i] == '(') iDepth++;
                    else if (s[i] == ')' && --iDepth == 0) return i;
                }
                return s.Length - 1;
            }

            private static List<string> Args(string s)
            {
                List<string> a = new List<string>();
                int iDepth = 0, iFrom = 0;
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] == '(') iDepth++;
                    else if (s[i] == ')') iDepth--;
                    else if (s[i] == ',' && iDepth == 0) { a.Add(s.Substring(iFrom, i - iFrom).Trim()); iFrom = i + 1; }
                }
                a.Add(s.Substring(iFrom).Trim());
                return a;
            }

            /// <summary>CONVERT(type, x[, style]): to text through convert_text, else a CAST.</summary>
            private string Convert(string s)
            {
                Match m;
                while ((m = Regex.Match(s, @"\bCONVERT\s*\(", IgnoreCase)).Success)
                {
                    int iOpen = m.Index + m.Length - 1, iClose = Close(s, iOpen);
                    List<string> a = Args(s.Substring(iOpen + 1, iClose - iOpen - 1));
                    string sType = a[0], sRepl;
                    Match mt = Regex.Match(sType, @"^N?(VAR)?CHAR\s*(\(\s*(\d+|MAX)\s*\))?$", IgnoreCase);
                    if (mt.Success)
                    {
                        // A missing length gives 30, as in SQL Server, but MAX also gives 30 here:
                        // CONVERT(varchar(max), x) is cut by left(..., 30), where SQL Server keeps
                        // the whole text. The style defaults to 0 when none is given.
                        string sLen = mt.Groups[3].Success && !mt.Groups[3].Value.Equals("MAX", StringComparison.OrdinalIgnoreCase) ? mt.Groups[3].Value : "30";
                        sRepl = "left(convert_text(" + a[1] + ", " + (a.Count > 2 ? a[2] : "0") + "), " + sLen + ")";
                    }
                    else if (Regex.IsMatch(sType, @"^(SMALL)?DATETIME$|^DATE$", IgnoreCase) && a.Count > 2)
                        sRepl = "convert_date(" + a[1] + ", " + a[2] + ")";
                    else
                        sRepl = "CAST(" + a[1] + " AS " + sType + ")";
                    s = s.Substring(0, m.Index) + sRepl + s.Substring(iClose + 1);
                }
                return s;
            }

            /// <summary>SQL Server ignores trailing blanks when it compares strings: a literal that a condition compares by = or &lt;&gt; loses them.</summary>
            private void TrimCompared(string s)
            {
                // Only literals after the first WHERE, ON or HAVING that follow = or <> are
                // trimmed. SQL Server ignores trailing blanks in other comparisons too, such as <
                // and >.
                Match mWhere = Regex.Match(s, @"\b(WHERE|ON|HAVING)\b", IgnoreCase);
                if (!mWhere.Success) return;
                foreach (Match m in Regex.Matches(s.Substring(mWhere.Index), "(=|<>)\\s*\u0001(\\d+)\u0002"))
                {
                    int i = int.Parse(m.Groups[2].Value);
                    asLiterals[i] = asLiterals[i].TrimEnd(' ');
                }
            }

            /// <summary>SELECT x = expr becomes SELECT expr AS x.</summary>
            private static string AssignAlias(string s)
            {
                StringBuilder sb = new StringBuilder();
                int iDone = 0;
                foreach (Match m in Regex.Matches(s, @"\bSELECT\b", IgnoreCase))
                {
                    if (m.Index < iDone) continue;
                    int iFrom = m.Index + m.Length, iDepth = 0, i = iFrom;
                    for (; i < s.Length; i++)
                    {
                        if (s[i] == '(') iDepth++;
                        else if (s[i] == ')') { if (iDepth == 0) break; iDepth--; }
                        else if (iDepth == 0 && (i == 0 || !char.IsLetterOrDigit(s[i - 1]) && s[i - 1] != '_') && Regex.IsMatch(s.Substring(i, Math.Min(10, s.Length - i)), @"^(FROM|WHERE|UNION|INTO|ORDER)\b", IgnoreCase)) break;
                    }
                    List<string> a = Args(s.Substring(iFrom, i - iFrom));
                    bool bChanged = false;
                    for (int k = 0; k < a.Count; k++)
                    {
                        Match mp = Regex.Match(a[k], @"^((?:DISTINCT\s+)?(?:TOP\s*\(?\s*\d+\s*\)?\s+)?)([A-Za-z_]\w*)\s*=(?!=)\s*(.+)$", IgnoreCase | RegexOptions.Singleline);
                        if (mp.Success && !Regex.IsMatch(mp.Groups[2].Value, @"^(DISTINCT|TOP|CASE|NOT)$", IgnoreCase))
                        {
                            a[k] = mp.Groups[1].Value + mp.Groups[3].Value + " AS " + mp.Groups[2].Value;
                            bChanged = true;
                        }
                    }
                    if (!bChanged) continue;
                    sb.Append(s, iDone, iFrom - iDone).Append(' ').Append(string.Join(", ", a)).Append(' ');
                    iDone = i;
                }
                sb.Append(s.Substring(iDone));
                return sb.ToString();
            }

            /// <summary>SELECT TOP n ... becomes SELECT ... LIMIT n at the end of the same query.</summary>
            private static string Top(string s)
            {
                while (true)
                {
                    MatchCollection mc = Regex.Matches(s, @"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?(\s+PERCENT)?\s", IgnoreCase);
                    if (mc.Count == 0) return s;
                    Match m = mc[mc.Count - 1];
                    int iDepth = 0, iEnd = s.Length;
                    // A later branch of a UNION ends at the ORDER BY of the whole UNION.
                    bool bUnion = false, bBranch = Regex.IsMatch(s.Substring(0, m.Index), @"\b(UNION(\s+ALL)?|EXCEPT|INTERSECT)\s*$", IgnoreCase);
                    for (int i = m.Index + m.Length; i < s.Length; i++)
                    {
                        if (s[i] == '(') iDepth++;
                        else if (s[i] == ')') { if (iDepth == 0) { iEnd = i; break; } iDepth--; }
                        else if (iDepth == 0 && s[i] == ';') { iEnd = i; break; }
                        else if (iDepth == 0 && (i == 0 || !char.IsLetterOrDigit(s[i - 1]) && s[i - 1] != '_'))
                        {
                            Match mk = Regex.Match(s.Substring(i), bBranch ? @"^(UNION|EXCEPT|INTERSECT|ORDER\s+BY)\b" : @"^(UNION|EXCEPT|INTERSECT)\b", IgnoreCase);
                            if (mk.Success) { iEnd = i; bUnion = true; break; }
                        }
                    }
                    // With PERCENT no LIMIT is added, so TOP 10 PERCENT returns every row, where
                    // SQL Server returns a tenth of them.
                    string sLimit = m.Groups[3].Success ? "" : " LIMIT " + m.Groups[2].Value;
                    string sBody = s.Substring(m.Index + m.Length, iEnd - m.Index - m.Length).TrimEnd();
                    string sSel = "SELECT" + m.Groups[1].Value + " " + sBody + sLimit;
                    if (bUnion && sLimit != "") sSel = "(" + sSel + ")";
                    s = s.Substring(0, m.Index) + sSel + " " + s.Substring(iEnd);
                }
            }

            /// <summary>The ORDER BY of a UNION names its output columns: "T.COL" becomes "COL", the column SQL Server matches.</summary>
            private static string UnionOrderBy(string s)
            {
                int iDepth = 0;
                bool bUnion = false;
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] == '(') iDepth++;
                    else if (s[i] == ')') iDepth--;
                    else if (iDepth == 0 && (i == 0 || !char.IsLetterOrDigit(s[i - 1]) && s[i - 1] != '_'))
                    {
                        string sAt = s.Substring(i, Math.Min(12, s.Length - i));
                        if (Regex.IsMatch(sAt, @"^(UNION|EXCEPT|INTERSECT)\b", IgnoreCase)) bUnion = true;
                        else if (bUnion && Regex.IsMatch(sAt, @"^ORDER\s+BY\b", IgnoreCase))
                        {
                            int iEnd = s.IndexOf(';', i);
                            if (iEnd < 0) iEnd = s.Length;
                            return s.Substring(0, i) + Regex.Replace(s.Substring(i, iEnd - i), @"\b[A-Za-z_]\w*\.(?=[A-Za-z_])", "") + s.Substring(iEnd);
                        }
                    }
                }
                return s;
            }

            /// <summary>OUTER APPLY becomes LEFT JOIN LATERAL ... ON TRUE, CROSS APPLY CROSS JOIN LATERAL.</summary>
            private static string Apply(string s)
            {
                Match m;
                int n = 0;
                while ((m = Regex.Match(s, @"\b(OUTER|CROSS)\s+APPLY\s*", IgnoreCase)).Success)
                {
                    int i = m.Index + m.Length;
                    if (i < s.Length && s[i] == '(') i = Close(s, i) + 1;
                    else
                    {
                        Match mn = Regex.Match(s.Substring(i), @"^[\w\.]+\s*");
                        i += mn.Length;
                        if (i < s.Length && s[i] == '(') i = Close(s, i) + 1;
                    }
                    string sItem = s.Substring(m.Index + m.Length, i - m.Index - m.Length);
                    Match ma = Regex.Match(s.Substring(i), @"^\s*(AS\s+)?(?!(WHERE|ON|INNER|LEFT|RIGHT|JOIN|CROSS|OUTER|ORDER|GROUP|UNION|FULL)\b)([A-Za-z_]\w*)", IgnoreCase);
                    string sAlias = ma.Success ? " " + ma.Groups[3].Value : " apply_" + (++n);
                    int iAfter = i + (ma.Success ? ma.Length : 0);
                    bool bOuter = m.Groups[1].Value.Equals("OUTER", StringComparison.OrdinalIgnoreCase);
                    string sJoin = (bOuter ? "LEFT JOIN LATERAL " : "CROSS JOIN LATERAL ") + sItem + sAlias + (bOuter ? " ON TRUE" : "");
                    s = s.Substring(0, m.Index) + sJoin + s.Substring(iAfter);
                }
                return s;
            }

            /// <summary>EXEC p a, @n = v becomes SELECT * FROM p(a, n => v).</summary>
            private string Exec(string s)
            {
                Match m = Regex.Match(s, @"^\s*EXEC(UTE)?\s+([\w\.]+)\s*(.*)$", IgnoreCase | RegexOptions.Singleline);
                if (!m.Success) return s;
                string sArgs = m.Groups[3].Value.Trim();
                List<string> a = sArgs.Length == 0 ? new List<string>() : Args(sArgs);
                for (int i = 0; i < a.Count; i++)
                {
                    a[i] = Regex.Replace(a[i], @"^@(\w+)\s*=\s*", "$1 => ");
                    // A bare word passed to a procedure is a string, as in T-SQL.
                    if (Regex.IsMatch(a[i].Trim(), @"^[A-Za-z_]\w*$") && !Regex.IsMatch(a[i].Trim(), @"^(NULL|DEFAULT)$", IgnoreCase))
                    {
                        asLiterals.Add(a[i].Trim());
                        a[i] = "\u0001" + (asLiterals.Count - 1) + "\u0002";
                    }
                }
                return "SELECT * FROM " + m.Groups[2].Value + "(" + string.Join(", ", a) + ")";
            }

            /// <summary>CONTAINSTABLE/FREETEXTTABLE(T, (cols), 'text') alias ON x.key = alias.KEY becomes a LIKE search on T.</summary>
            private string FullText(string s)
            {
                Match m;
                while ((m = Regex.Match(s, @"\b(CONTAINSTABLE|FREETEXTTABLE)\s*\(", IgnoreCase)).Success)
                {
                    int iOpen = m.Index + m.Length - 1, iClose = Close(s, iOpen);
                    List<string> a = Args(s.Substring(iOpen + 1, iClose - iOpen - 1));
                    string sTable = a[0], sCols = a[1].Trim('(', ')', ' ');
                    Match ml = Regex.Match(a[2], "\u0001(\\d+)\u0002");
                    string sWords = ml.Success ? asLiterals[int.Parse(ml.Groups[1].Value)] : "";
                    sWords = sWords.Trim().Trim('"').Replace("*", "%").Trim();
                    Match mo = Regex.Match(s.Substring(iClose + 1), @"^\s*(\w+)\s+ON\s+[\w]+\.(\w+)\s*=\s*\1\.KEY\b", IgnoreCase);
                    string sKey = mo.Success ? mo.Groups[2].Value : "1";
                    asLiterals.Add("%" + sWords + "%");
                    // The search becomes one ILIKE over the columns joined by spaces. For example,
                    // 'red AND blue' is looked for as that exact text, and '*' turns into '%'.
                    // Only a key column is returned, while SQL Server's full-text search matches
                    // words and also returns a RANK column.
                    string sRepl = "(SELECT " + sTable + "." + sKey + " AS key FROM " + sTable + " WHERE concat_ws(' ', " + sCols + ") ILIKE \u0001" + (asLiterals.Count - 1) + "\u0002)";
                    s = s.Substring(0, m.Index) + sRepl + s.Substring(iClose + 1);
                }
                return s;
            }
        }
    }
}
