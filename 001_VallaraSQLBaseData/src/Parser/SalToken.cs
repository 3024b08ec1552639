/*
 * Splits SQL or SAL source text into tokens, one token per call. Tokenize reads from a start
 * position and classifies what it finds as an operator, identifier, literal or comment. It stores
 * the text, type, data type and offset on the instance and reports through lEndPos where the next
 * token begins. Operators, including the multi-character ones, are matched directly in Tokenize.
 * Everything else goes to TokenizeNonOperator, which hands off to the identifier, number/date and
 * string-literal scanners. Those scanners share EatDigits and EatHex for counting runs of
 * characters and pass results back through ref parameters. Whitespace is never consumed; it makes
 * Tokenize return false, so the gaps between tokens are left to the caller.
 */
using System;
using System.Text.RegularExpressions;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.Parser
{
    /// <summary>
    /// Summary description for SalTokenClass.
    /// </summary>
    internal class SalToken
    {
        /// <summary>
        /// Bounds of the upper and lower letter ranges that EatHex accepts alongside decimal
        /// digits.
        /// </summary>
        const char UNICODE_UPPER_A = 'A';
        const char UNICODE_LOWER_A = 'a';
        const char UNICODE_UPPER_F = 'F';
        const char UNICODE_LOWER_F = 'f';
        const char UNICODE_DOT = '\u002E';

        /// <summary>
        /// Used by ToString_Renamed: STR_QUOTE wraps string literals and STR_SINGLEQUOTE prefixes
        /// comments.
        /// </summary>
        const string STR_QUOTE = "\"";
        const string STR_SINGLEQUOTE = "\u0027";
        const string STR_DOT = "\u002E";

        public TokenType TokenType
        {
            get { return meTokenType; }
            set { meTokenType = value; }
        }


        /// <summary>
        /// Token text as scanned. String literals come without their quotes or N prefix, comments
        /// without the leading '!', and hex literals are rewritten with a lowercase 0x prefix.
        /// </summary>
        public string Text
        {
            get { return mstrText; }
            set { mstrText = value; }
        }

        public TokenDataType DataType
        {
            get { return meDataType; }
            set { meDataType = value; }
        }

        /// <summary>
        /// The start position that was passed to Tokenize, not adjusted for any N prefix.
        /// </summary>
        public int Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        /// <summary>
        /// True when the last string literal used single quotes. It is written only while a string
        /// literal is being tokenized, so tokens of other kinds keep the previous value.
        /// </summary>
        public bool SingleQuote
        {
            get { return bSingleQuote; }

        }

        private TokenType meTokenType;
        private string mstrText;
        private TokenDataType meDataType;
        private int mOffset;
        private bool bSingleQuote;

        /// <summary>
        /// Non-SQL overload, in which &lt;&gt; is read as two separate operators, &lt; and then
        /// &gt;.
        /// </summary>
        public bool Tokenize(ref string strInput, int lStartPos, ref int lEndPos)
        {
            return Tokenize(ref strInput, lStartPos, ref lEndPos, false);
        }
        /// <summary>
        /// Reads one token starting at lStartPos. On success it copies the type, data type, text
        /// and offset into the fields and sets lEndPos one past the token. If lStartPos is past the
        /// last character, it returns true without changing any field or lEndPos. A false result
        /// leaves both untouched as well.
        /// </summary>
        public bool Tokenize(ref string strInput, int lStartPos, ref int lEndPos, bool isSql)
        {
            TokenType eTokenType = default(TokenType);
            TokenDataType eTokenDataType = TokenDataType.TokenDataNone;
            string strTokenText = null;
            int lAdvanceBy = 0;
            int lCalcPos = 0;
            bool bRet = false;
            int lInputLen = 0;

            // lInputLen is the last valid index, not the length, so every lookahead tests lCalcPos
            // + 1 <= lInputLen.
            lInputLen = strInput.Length - 1;
            lCalcPos = lStartPos;
            bRet = true;
            if (lInputLen >= lStartPos)
            {
                // Defaults for a one-character operator; the cases below either widen it or
                // replace the type.
                eTokenType = TokenType.TokenOperator;
                eTokenDataType = TokenDataType.TokenDataNone;
                strTokenText = strInput.Substring(lCalcPos, 1);
                lAdvanceBy = 1;


                switch (strTokenText)
                {
                    case "*":
                        if (lCalcPos + 1 <= lInputLen)
                        {
                            if (strInput[lCalcPos + 1] == '=')
                            {
                                strTokenText = "*=";
                                lAdvanceBy = 2;
                            }
                        }
                        break;
                    case "=":
                        if (lCalcPos + 1 <= lInputLen)
                        {
                            if (strInput[lCalcPos + 1] == '*')
                            {
                                strTokenText = "=*";
                                lAdvanceBy = 2;
                            }
                        }
                        break;
                    case "|":
                        if (lCalcPos + 1 <= lInputLen)
                        {
                            if (strInput[lCalcPos + 1] == '|')
                            {
                                strTokenText = "||";
                                lAdvanceBy = 2;
                            }
                        }
                        break;
                    case "<":
                    case ">":
                        if (lCalcPos + 1 <= lInputLen)
                        {
                            if (strInput[lCalcPos + 1] == '=') 
                            {
                                // doubled-char operators <= >=
                                strTokenText = strInput.Substring(lCalcPos, 2);
                                lAdvanceBy = 2;
                            }
                            else if ( (strInput[lCalcPos + 1] == '>') && (isSql) && (strTokenText == "<") )
                            {
                                // != in standard sql is <>, optional only in isSql (see SQL-470).
                                strTokenText = strInput.Substring(lCalcPos, 2);
                                lAdvanceBy = 2;
                            }
                        }
                        break;
                    case ".":
                        // A NUL stands in when '.' is the last character, so neither the digit
                        // test nor the '..' test matches and '.' stays a single operator.
                        char chNext = (lCalcPos + 1 <= lInputLen) ? strInput[lCalcPos + 1] : '\0';
                        if (Char.IsDigit(chNext))
                        {
                            // A dot before a digit starts a number. For .5 no timestamp, date,
                            // time or hex form matches. TokenizeNumber then reads no integer
                            // digits, takes the dot and the 5, and yields Decimal .5 with
                            // lAdvanceBy 2.
                            bRet = TokenizeNumberDateLiteral(
                                ref strInput,
                                ref eTokenDataType,
                                ref lCalcPos,
                                ref lAdvanceBy,
                                ref strTokenText);
                            eTokenType = TokenType.TokenLiteral;

                            break;
                        }
                        else if (chNext == '.')
                        {
                            // handle .. as an operator
                            strTokenText = "..";
                            lAdvanceBy = 2;
                        }
                        else
                        {
                            strTokenText = ".";
                            lAdvanceBy = 1;
                        }
                        break;
                    case "!":
                        if (lCalcPos + 1 <= lInputLen && strInput[lCalcPos + 1] == '=')
                        { // doubled-char operator !=
                            strTokenText = "!=";
                            lAdvanceBy = 2;
                        }
                        else
                        {
                            // Any '!' not followed by '=' starts a comment that runs to the end of
                            // the input. The text excludes the '!', and lAdvanceBy covers
                            // everything left. For "a !xy" at position 2, the text is xy,
                            // lAdvanceBy is 3 and lEndPos becomes 5.
                            strTokenText = strInput.Substring(lCalcPos + 1, lInputLen - lCalcPos);
                            eTokenType = TokenType.TokenComment;
                            eTokenDataType = TokenDataType.TokenDataNone;
                            lAdvanceBy = lInputLen - lCalcPos + 1;

                        }
                        break;
                    // Single-character operators that keep the defaults set above.
                    case "(":
                    case ")":
                    case "[":
                    case "]":
                    case "+":
                    case "-":
                    case ",":
                    case "/":
                    case "&":
                    case ";":
                        break;
                    default:
                        // A ':' not followed by '=' falls through to TokenizeNonOperator, where it
                        // starts an identifier such as :name.
                        if (strTokenText == ":")
                        {
                            if (lCalcPos + 1 <= lInputLen)
                            {
                                if (strInput[lCalcPos + 1] == '=')
                                {
                                    // doubled-char operator :=
                                    strTokenText = ":=";
                                    lAdvanceBy = 2;
                                    break;
                                }
                            }
                        }

                        // Every other character goes here, whitespace included. A false result
                        // means the character starts no token, and nothing is stored.
                        bRet = TokenizeNonOperator(
                            ref strInput,
                            ref eTokenType,
                            ref eTokenDataType,
                            ref strTokenText,
                            lCalcPos,
                            ref lAdvanceBy);


                        break;
                }
                if (bRet)
                {
                    meTokenType = eTokenType;
                    meDataType = eTokenDataType;
                    mstrText = strTokenText;
                    // Offset is the caller's start, while lEndPos is built from lCalcPos plus the
                    // scanned length.
                    mOffset = lStartPos;
                    lEndPos = lCalcPos + lAdvanceBy;

                }
            }


            return bRet;

        }


        /// <summary>
        /// Chooses a scanner from the first character and fills the token through its ref
        /// parameters. lAdvanceBy and strTokenText arrive holding the one-character defaults set by
        /// Tokenize.
        /// </summary>
        public bool TokenizeNonOperator(
            ref string strInput,
            ref TokenType eTokenType,
            ref TokenDataType eTokenDataType,
            ref string strTokenText,
            int lStartPos,
            ref int lAdvanceBy)
        {
            char chChar = '\0';
            bool bRet = false;
            bool bNationalLitteralStringDetected = false;

            chChar = strInput[lStartPos];
            // SQL-469 N prefix should still allow double quotes.
            if (lStartPos + 1 < strInput.Length)
            {
                char dualNextChar = strInput[lStartPos + 1];
                // N or n directly before either quote marks a national string. The quote decides
                // the scanner, and TokenizeStringLiteral skips the N itself. An N followed by
                // anything else is an ordinary identifier start.
                if (chChar == 'N' || chChar == 'n')
                {
                    if (dualNextChar == '\'' || dualNextChar == '"')
                    {
                        chChar = dualNextChar;
                        bNationalLitteralStringDetected = true;
                    }
                }
            }
            // ':', '@' and '$' may only begin an identifier. After the first character,
            // TokenizeIdentifier's own set of accepted characters applies.
            if (Char.IsLetter(chChar) || chChar == '_' || chChar == ':' || chChar == '@' || chChar == '$')
            {
                bRet = TokenizeIdentifier(
                    ref strInput,
                    ref eTokenType,
                    ref eTokenDataType,
                    ref strTokenText,
                    lStartPos,
                    ref lAdvanceBy);
            }
            else if (Char.IsDigit(chChar))
            {
                bRet = TokenizeNumberDateLiteral(
                    ref strInput,
                    ref eTokenDataType,
                    ref lStartPos,
                    ref lAdvanceBy,
                    ref strTokenText);
                eTokenType = TokenType.TokenLiteral;
            }
            else if (chChar == '\'' || chChar == '"')
            {
                bRet = TokenizeStringLiteral(
                    ref strInput,
                    lStartPos,
                    ref lAdvanceBy,
                    ref strTokenText,
                    chChar);
                eTokenType = TokenType.TokenLiteral;
                eTokenDataType = bNationalLitteralStringDetected ? TokenDataType.TokenDataNationalString : TokenDataType.TokenDataString;

                if (chChar == '\'')
                {
                    bSingleQuote = true;
                }
                else
                {
                    bSingleQuote = false;
                }
            }
            else if (chChar == '?')
            {
                // A lone '?' is a one-character identifier; its text and length are the defaults
                // from Tokenize.
                eTokenType = TokenType.TokenIdentifier;
                eTokenDataType = TokenDataType.TokenDataNone;
                lAdvanceBy = 1;
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Scans a quoted literal whose opening quote, optionally preceded by N, is at lStartPos.
        /// It returns the body without the outer quotes, and lAdvanceBy covers the prefix, quotes
        /// and body. It always returns true.
        /// </summary>
        public bool TokenizeStringLiteral(
            ref string strInput,
            int lStartPos,
            ref int lAdvanceBy,
            ref string strTokenText,
            char charStringType)
        {
            int lCalcPos = 0;
            int lPrefixLen = 0;
            bool bFound = false;
            char chChar = '\0';

            lCalcPos = lStartPos;

            if (strInput[lCalcPos] == 'N' || strInput[lCalcPos] == 'n')
            {
                lCalcPos++;
            }

            // lPrefixLen is the index of the first character after the opening quote, where the
            // body starts.
            lPrefixLen = lCalcPos + 1;
            strTokenText = String.Empty;

            do
            {
                lCalcPos++;
                //
                // AR 33864
                // The following will catch the exception raised from examining the next character
                // if it EOF
                //
                try
                {
                    // Indexing past the end throws, and catching it ends the scan. An unterminated
                    // literal therefore takes everything up to the end of the input.
                    chChar = strInput[lCalcPos];
                }
                catch (System.IndexOutOfRangeException)
                {
                    bFound = true;
                }
                if (!bFound)
                {
                    // Doubled quotes inside a literal, e.g. """20""" or '''20''',
                    // are kept as quote+20+quote
                    if (chChar == '\'' | chChar == '\"')
                    {
                        // A doubled quote of either kind is stepped over as one unit and stays
                        // doubled in the text. For 'it''s' the scan steps over positions 3 and 4
                        // and stops at the quote at 6, returning it''s with lAdvanceBy 7. A lone
                        // quote of the other kind is ordinary content.
                        if (lCalcPos < strInput.Length - 1 && strInput[lCalcPos + 1] == chChar)
                        {
                            lCalcPos++;
                        }
                        else if (chChar == charStringType)
                        {
                            bFound = true;
                        }
                    }
                }
            } while (!bFound);

            if (bFound)
            {
                strTokenText = strTokenText + strInput.Substring(lPrefixLen, lCalcPos - lPrefixLen);
                lAdvanceBy = lCalcPos - lStartPos + 1;

            }
            return bFound;
        }

        /// <summary>
        /// Tries, in turn, a fixed-width timestamp, a looser date and/or time pattern, an uppercase
        /// 0X hex literal and finally a plain number. It marks the first three as Date or Hex data
        /// types. lStartPos is passed by reference but not changed here.
        /// </summary>
        private bool TokenizeNumberDateLiteral(
            ref string strInput,
            ref TokenDataType eTokenDataType,
            ref int lStartPos,
            ref int lAdvanceBy,
            ref string strTokenText)
        {

            bool bRet;
            // Number of characters left from lStartPos. Each fixed-width check needs at least that
            // many before it takes a substring.
            int inputLen = strInput.Length - lStartPos;
            string strRegExDateTest = @"(?:[0-9]{1,2}|[0-9]{4})[-/.](?:[0-9]{1,2}|[A-Za-z]{3})[-/.][0-9]{1,4}";
            string strRegExTimeTest = @"(?:\b[0-9]{1,2}[:.][0-9]{1,2}[:.][0-9]{2}(?:[:.][0-9]{1,6})?(?:\s+[apmAPM]{1,2})?\b)";

            bRet = true;
            // full timestamp form, e.g. 2003-07-23-15.25.50.000000
            if ((inputLen >= 10) && (Regex.IsMatch(strInput.Substring(lStartPos, 10), @"\d\d\d\d[-]\d\d[-]\d\d")))
            {
                // Each fixed-width piece is matched against a substring of exactly its own length,
                // so the pattern must fill it. That gives 10 characters for the date, 19 with the
                // time and 26 with six fractional digits. 2003-07-23 alone gives lAdvanceBy 10.
                if ((inputLen >= 19) && (Regex.IsMatch(strInput.Substring(lStartPos + 10, 9), @"[-]\d\d[.]\d\d[.]\d\d")))
                {
                    if ((inputLen >= 26) && (Regex.IsMatch(strInput.Substring(lStartPos + 19, 7), @"[.]\d\d\d\d\d\d")))
                    {
                        lAdvanceBy = 26;
                    }
                    else
                    {
                        lAdvanceBy = 19;
                    }
                }
                else
                {
                    lAdvanceBy = 10;
                }
                eTokenDataType = TokenDataType.TokenDataDate;
                strTokenText = strInput.Substring(lStartPos, lAdvanceBy);
            }
            else if ((Regex.IsMatch(strInput.Substring(lStartPos), "^" + strRegExDateTest)) ||
                     (Regex.IsMatch(strInput.Substring(lStartPos), "^" + strRegExTimeTest)))
            {
                // SELECT '2005/05/01 12:00:00-05:00' as full, char_length('2005/05/01 12:00:00-05:00') as len

                string strRegExDateValue = @"^(?:" + strRegExDateTest + ")?(?:[ -])?(?:" + strRegExTimeTest + ")?";

                // Reached when the text does not begin with yyyy-mm-dd, once either a date such as
                // 5/1/2005 or a time such as 10:30:00 matches at the start. The combined pattern
                // takes an optional date, one optional space or dash, and an optional time. So
                // 2005/05/01 12:00:00 becomes a single Date token of 19 characters.
                Match matchTimeDate = Regex.Match(strInput.Substring(lStartPos), strRegExDateValue);
                lAdvanceBy = matchTimeDate.Value.Length;
                eTokenDataType = TokenDataType.TokenDataDate;
                strTokenText = matchTimeDate.Value;
            }
            else if ((inputLen >= 2) && (strInput.Substring(lStartPos, 2) == "0X"))
            {
                // Only an uppercase 0X prefix is taken here; 0x1F goes to TokenizeNumber, which
                // stops after the 0. For 0X1Fz, EatHex counts 2 digits, giving the text 0x1F and
                // lAdvanceBy 4.
                int hexDigitsCount = 0;
                if (inputLen > 2)
                {
                    EatHex(ref strInput, lStartPos + 2, ref hexDigitsCount);
                }
                // With no hex digits after 0X nothing is assigned. The token keeps the caller's
                // defaults: the literal 0 with length 1 and data type TokenDataNone.
                if (hexDigitsCount > 0)
                {
                    lAdvanceBy = 2 + hexDigitsCount;
                    strTokenText = "0x" + strInput.Substring(lStartPos + 2, hexDigitsCount);
                    eTokenDataType = TokenDataType.TokenDataHex;
                }
            }
            else
            {
                bRet = TokenizeNumber(ref strInput, ref eTokenDataType, lStartPos, ref lAdvanceBy, ref strTokenText);
            }
            return bRet;
        }

        /// <summary>
        /// Reads digits, an optional fraction and an optional exponent, and sets the data type to
        /// Integer, Decimal or Float. It always returns true.
        /// </summary>
        public bool TokenizeNumber(
            ref string strInput,
            ref TokenDataType eTokenDataType,
            int lStartPos,
            ref int lAdvanceBy,
            ref string strTokenText)

        {
            int lEatCount = 0;
            int lCalcPos = 0;
            int lTempPos = 0;
            char chChar = '\0';
            bool blETokenDataTypeFlag = false;
            int lInputLen = strInput.Length;
            int lChksBal = 0;


            eTokenDataType = TokenDataType.TokenDataInteger;
            EatDigits(ref strInput, lStartPos, ref lEatCount);

            // A decimal point with no digits after it is taken as a decimal
            // with a trailing zero, e.g. "10." becomes "10.0"

            lCalcPos = lStartPos + lEatCount;

            // lChksBal is the number of characters remaining at lCalcPos; it guards each
            // lookahead.
            lChksBal = lInputLen - lCalcPos;

            if (lChksBal > 0 && strInput[lCalcPos] == '.')
            {
                lCalcPos++;
                EatDigits(ref strInput, lCalcPos, ref lEatCount);
                lCalcPos = lCalcPos + lEatCount;
                // The flag appends '0' to the text at the end, but lAdvanceBy still counts only
                // the characters actually read, so 10. advances by 3.
                if (lEatCount == 0)
                {
                    blETokenDataTypeFlag = true;
                }

                eTokenDataType = TokenDataType.TokenDataDecimal;
            }

            lChksBal = lInputLen - lCalcPos;

            // Only an uppercase E begins an exponent; a lowercase e ends the number.
            if (lChksBal > 0 && strInput[lCalcPos] == 'E')
            {
                lTempPos = lCalcPos;
                lCalcPos++;
                // '\0' stands in when E is the last character.
                chChar = (lChksBal > 1) ? strInput[lCalcPos] : '\0';

                if (lChksBal > 1 && (chChar == '-' | chChar == '+'))
                {
                    lCalcPos++;
                }

                EatDigits(ref strInput, lCalcPos, ref lEatCount);
                // An E with no digits after it, as in 2E or 2E+, is not part of the number. The
                // position goes back to the E, leaving Integer 2 with length 1. By contrast,
                // 1.5E+3 gives Float with length 6.
                if (lEatCount == 0)
                {
                    lCalcPos = lTempPos;
                }
                else
                {
                    lCalcPos = lCalcPos + lEatCount;
                    eTokenDataType = TokenDataType.TokenDataFloat;
                }
            }
            lAdvanceBy = lCalcPos - lStartPos;
            strTokenText = strInput.Substring(lStartPos, lAdvanceBy);

            if (blETokenDataTypeFlag)
            {
                strTokenText = strTokenText + '0';
            }

            return true;
        }

        /// <summary>
        /// Extends an identifier from the character after lStartPos while characters are letters,
        /// digits, '_', '$', '@' or '#'. It stops at the first other character or at the end; the
        /// first character is not rechecked. For Name2.x it returns Name2 with lAdvanceBy 5. AND,
        /// OR and NOT in any case become operators, and everything else is an identifier.
        /// </summary>
        public bool TokenizeIdentifier(
            ref string strInput,
            ref TokenType eTokenType,
            ref TokenDataType eTokenDataType,
            ref string strTokenText,
            int lStartPos,
            ref int lAdvanceBy)
        {
            int lCalcPos = 0;
            char chChar = '\0';
            int lInputLen = 0;
            bool blIsWildCardPos = false;
            bool bFound = false;

            lInputLen = strInput.Length - 1;
            lCalcPos = lStartPos;

            do
            {
                lCalcPos++;
                if (lCalcPos <= lInputLen)
                {
                    chChar = strInput[lCalcPos];
                    blIsWildCardPos = !Char.IsLetterOrDigit(chChar)
                                      && chChar != '_'
                                      && chChar != '$' 
                                      && chChar != '@'
                                      && chChar != '#';
                }
                else
                {
                    bFound = true;
                }

            } while (!bFound && !blIsWildCardPos);

            lAdvanceBy = lCalcPos - lStartPos;
            strTokenText = strInput.Substring(lStartPos, lAdvanceBy);
            string strTokenTextUpper = strTokenText.ToUpperInvariant();

            if ((strTokenTextUpper == "AND") ||
                (strTokenTextUpper == "OR") ||
                (strTokenTextUpper == "NOT"))
            {
                eTokenType = TokenType.TokenOperator;
            }
            else
            {
                eTokenType = TokenType.TokenIdentifier;
            }

            return true;
        }

        /// <summary>
        /// Counts consecutive hex digits from lStartPos into lAdvanceBy and always returns true. It
        /// reads lStartPos before any bounds test, so lStartPos must be a valid index;
        /// TokenizeNumberDateLiteral checks inputLen &gt; 2 before calling.
        /// </summary>
        public bool EatHex(ref string strInput, int lStartPos, ref int lAdvanceBy)
        {
            int lCalcPos = 0;
            bool bFound = false;
            int lInputLen = 0;
            char chChar = '\0';

            lInputLen = strInput.Length - 1;
            lCalcPos = lStartPos;

            while (!bFound)
            {
                chChar = strInput[lCalcPos];
                if ((Char.IsDigit(chChar)) |
                    (chChar >= UNICODE_UPPER_A && chChar <= UNICODE_UPPER_F) |
                    (chChar >= UNICODE_LOWER_A && chChar <= UNICODE_LOWER_F))
                {
                    lCalcPos++;
                    if (lCalcPos > lInputLen)
                    {
                        bFound = true;
                    }
                }
                else
                {
                    bFound = true;
                }
            }

            lAdvanceBy = lCalcPos - lStartPos;

            return true;

        }

        /// <summary>
        /// Counts consecutive decimal digits from lStartPos into lAdvanceBy, giving 0 when
        /// lStartPos is at or past the end, and always returns true. Char.IsDigit accepts any
        /// Unicode decimal digit, not only 0 to 9.
        /// </summary>
        public bool EatDigits(ref string strInput, int lStartPos, ref int lAdvanceBy)
        {
            int lCalcPos = 0;
            bool bFound = false;
            int lInputLen = 0;

            lInputLen = strInput.Length - 1;
            lCalcPos = lStartPos;

            do
            {
                if (lCalcPos <= lInputLen)
                {
                    if (Char.IsDigit(strInput[lCalcPos]))
                    {
                        lCalcPos++;
                    }
                    else
                    {
                        bFound = true;
                    }
                }
                else
                {
                    bFound = true;
                }

            } while (!bFound);

            lAdvanceBy = lCalcPos - lStartPos;
            return true;
        }

        /// <summary>
        /// These three helpers test only the first character; an empty string has none, and
        /// indexing it throws.
        /// </summary>
        public bool IsChar(ref string strText)
        {
            return Char.IsLetter(strText[0]);
        }

        public bool IsAlphaNumeric(ref string strText)
        {
            return Char.IsLetterOrDigit(strText[0]);
        }

        public bool IsDigit(ref string strText)
        {
            return Char.IsDigit(strText[0]);
        }

        /// <summary>
        /// Builds a readable description for display, quoting string literals and prefixing
        /// comments with a single quote. National string literals have no case of their own and
        /// fall to the default text.
        /// </summary>
        public string ToString_Renamed()
        {
            string strString = null;

            if (meTokenType == TokenType.TokenOperator)
            {
                strString = mstrText;
            }
            else if (meTokenType == TokenType.TokenLiteral)
            {
                switch (meDataType)
                {
                    case TokenDataType.TokenDataNone:
                        strString = "Missing Data Type";
                        break;
                    case TokenDataType.TokenDataString:
                        strString = STR_QUOTE + mstrText + STR_QUOTE;
                        break;
                    case TokenDataType.TokenDataInteger:
                        strString = "Integer: " + mstrText;
                        break;
                    case TokenDataType.TokenDataDecimal:
                        strString = "Decimal: " + mstrText;
                        break;
                    case TokenDataType.TokenDataHex:
                        strString = "Hex: " + mstrText;
                        break;
                    case TokenDataType.TokenDataDate:
                        strString = "Date: " + mstrText;
                        break;
                    case TokenDataType.TokenDataFloat:
                        strString = "Float: " + mstrText;
                        break;
                    default:
                        strString = "Invalid data type";
                        break;
                }
            }
            else if (meTokenType == TokenType.TokenIdentifier)
            {
                strString = "Id: " + mstrText;
            }
            else if (meTokenType == TokenType.TokenComment)
            {
                strString = STR_SINGLEQUOTE + mstrText;
            }
            else
            {
                strString = "Missing Token Type";
            }
            return strString;
        }

    }
}
