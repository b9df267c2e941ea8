using System;
using System.IO;

namespace LorriLix
{
    static class Decompiler
    {
        /// <summary>
        /// The whole compiled buffer, header included; every offset below indexes into it.
        /// </summary>
        private static byte[] Code;
        /// <summary>
        /// Expr is the text built so far. Rank is how tightly it binds: 10 for a term, 0 to 3 for
        /// binary operators from bitwise up to multiplicative, and -1 for a comma-joined list.
        /// ParCount is how many arguments a function call still needs.
        /// </summary>
        private struct PartialExpr
        {
            public string Expr;
            public int Rank;
            public int ParCount;
            public PartialExpr(string E, int R) { Expr = E; Rank = R; ParCount = 0; }
            public PartialExpr(string E, int R, int C) { Expr = E; Rank = R; ParCount = C; }
        }
        /// <summary>
        /// cC is the offset of the next byte to read and nC the offset where code ends. cS is the
        /// output line number the next emitted line will take, starting at 1.
        /// </summary>
        private static int cC, nC, cS;
        private static StreamWriter SW;
        /// <summary>
        /// Offsets read from the header; Const locates the table of 4-byte float constants.
        /// </summary>
        private static int Jumps, Const;
        /// <summary>
        /// Nesting depth; each level indents by three spaces.
        /// </summary>
        private static int Indent;
        private static Compiler.IMC BlockEnd;   // the opcode that ended the last IF block
        /// <summary>
        /// Peeks without consuming: true when the byte at cC starts an operand. Skip counts because
        /// Term reads it as a length-prefixed string, and Call counts only for commands marked as
        /// functions.
        /// </summary>
        private static bool IsTerm()
        {
            switch ((Compiler.IMC)Code[cC])
            {
                case Compiler.IMC.PushVar:
                case Compiler.IMC.PushUserVar:
                case Compiler.IMC.PushFlag:
                case Compiler.IMC.PushConst:
                case Compiler.IMC.Skip:
                    return true;
                case Compiler.IMC.Call:
                    return Compiler.ComTable[Code[cC + 1]].Function;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Unary operators are stored after their operand, so Term calls this once per term; any
        /// other byte is left unread by stepping cC back.
        /// </summary>
        private static string GetUnaryOp()
        {
            switch ((Compiler.IMC)Code[cC++])
            {
                case Compiler.IMC.OpMinus: return "-";
                case Compiler.IMC.OpInv: return "~";
                case Compiler.IMC.OpNot: return "!";
                default: --cC; return "";
            }
        }
        /// <summary>
        /// Gives the operator with its precedence rank; a non-operator byte is put back and
        /// reported as rank -1, which Pair treats as an argument list.
        /// </summary>
        private static PartialExpr GetBinaryOp()
        {
            switch ((Compiler.IMC)Code[cC++])
            {
                case Compiler.IMC.OpAnd: return new PartialExpr("&", 0);
                case Compiler.IMC.OpOr: return new PartialExpr("|", 0);
                case Compiler.IMC.OpXor: return new PartialExpr("^", 0);
                case Compiler.IMC.OpEqu: return new PartialExpr("=", 1);
                case Compiler.IMC.OpNequ: return new PartialExpr("<>", 1);
                case Compiler.IMC.OpLess: return new PartialExpr("<", 1);
                case Compiler.IMC.OpMore: return new PartialExpr(">", 1);
                case Compiler.IMC.OpLessEqu: return new PartialExpr("<=", 1);
                case Compiler.IMC.OpMoreEqu: return new PartialExpr(">=", 1);
                case Compiler.IMC.OpAdd: return new PartialExpr("+", 2);
                case Compiler.IMC.OpSub: return new PartialExpr("-", 2);
                case Compiler.IMC.OpMul: return new PartialExpr("*", 3);
                case Compiler.IMC.OpDiv: return new PartialExpr("/", 3);
                default: --cC; return new PartialExpr("", -1);
            }
        }
        /// <summary>
        /// Index 2 reads the single at Const + 8.
        /// </summary>
        private static float GetConst(int Ind) { return BitConverter.ToSingle(Code, Const + 4 * Ind); }
        /// <summary>
        /// A call gives "name()" with ParCount set to its argument count and consumes the index
        /// byte plus two more. Any unlisted opcode, Skip included, is a string: a length byte
        /// followed by that many bytes taken as chars. So Skip, 2, 'h', 'i' gives "hi" in quotes.
        /// </summary>
        private static PartialExpr Term()
        {
            string Token;
            int ParC = 0;
            switch ((Compiler.IMC)Code[cC++])
            {
                case Compiler.IMC.PushVar: Token = Compiler.varNames[Code[cC++]]; break;
                case Compiler.IMC.PushUserVar: Token = "V" + Code[cC++].ToString(); break;
                case Compiler.IMC.PushFlag: Token = Compiler.flagNames[Code[cC++]]; break;
                case Compiler.IMC.PushConst:
                    float X = GetConst(Code[cC++]);
                    // A NaN constant prints as nothing, which leaves an empty argument. Others print
                    // round-trip in the invariant culture, which the compiler reads.
                    Token = Single.IsNaN(X) ? "" : X.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case Compiler.IMC.Call:
                    Token = Compiler.Commands[Code[cC]] + "()";
                    ParC = Compiler.ComTable[Code[cC]].nArgs;
                    cC += 3;
                    break;
                default:
                    Token = "\"";
                    for (int i = 0, l = Code[cC++]; i < l; ++i)
                        Token += ((char)Code[cC++]).ToString();
                    Token += "\"";
                    break;
            }
            string Un = GetUnaryOp();
            return new PartialExpr(Un + Token, 10, ParC);
        }
        private static PartialExpr Pair(PartialExpr Left)
        {
            PartialExpr Right = Term();
            while (IsTerm() || Right.ParCount > 0)
                if (Right.ParCount > 0)
                {
                    // Arguments are pushed in order, so each pending one arrives as Left and is
                    // inserted at the front. For a1 a2 f with two arguments, the inner Pair makes
                    // f(a2), then the outer inserts "a1," to give f(a1,a2). An empty Left, such as
                    // a NaN constant, adds nothing but still uses up an argument.
                    if (Left.Expr.Length > 0)
                    {
                        int ins = Right.Expr.IndexOf('(') + 1;
                        if (Right.Expr[ins] != ')')
                            Left.Expr += ",";
                        Right.Expr = Right.Expr.Insert(ins, Left.Expr);
                    }
                    --Right.ParCount;
                    return Right;
                }
                else
                    Right = Pair(Right);
            PartialExpr Op = GetBinaryOp();
            // No operator follows, so the sides are joined with a comma, as statement arguments;
            // an empty right side is dropped.
            if (Op.Rank < 0)
            {
                Op.Expr = Left.Expr;
                if (Right.Expr != "")
                    Op.Expr += "," + Right.Expr;
                return Op;
            }
            // Parentheses are added when a side binds more loosely than the operator, and on the
            // right also when it binds as loosely, since operators group from the left; terms
            // have rank 10 and never get them.
            if (Left.Rank < Op.Rank) Left.Expr = "(" + Left.Expr + ")";
            if (Right.Rank <= Op.Rank) Right.Expr = "(" + Right.Expr + ")";
            // For a b + c *, the first Pair gives a+b at rank 2; the next sees rank 2 below * and
            // gives (a+b)*c. For a b c - -, b-c ends on the right at equal rank, giving a-(b-c).
            Op.Expr = Left.Expr + Op.Expr + Right.Expr;
            return Op;
        }
        /// <summary>
        /// Reads one operand, then folds each following operand in through Pair. It stops at the
        /// first non-operand byte and leaves that opcode for the caller.
        /// </summary>
        private static string Expression()
        {
            PartialExpr P = Term();
            while (IsTerm()) P = Pair(P);
            return P.Expr;
        }
        private static string Indentation() { return new string(' ', 3 * Indent); }
        /// <summary>
        /// Emits statements until the code ends or a block terminator is read. Block bodies call it
        /// recursively and get their text back, each line ending in CRLF.
        /// </summary>
        public static string Decompile1()
        {
            string Line = "";
            while (cC < nC)
            {
                // Bytes 240 and up are markers holding a 12-bit line number: 0xF1 0x05 gives 0x105
                // = 261. Blank lines are added until cS reaches that number, so output keeps the
                // recorded line positions; a number at or below cS adds nothing.
                if (Code[cC] >= 240)
                {
                    int nb = ((Code[cC++] & 0x0F) << 8) + Code[cC++];
                    while (cS < nb)
                    {
                        Line += "\r\n";
                        ++cS;
                    }
                    continue;
                }
                string s = "";
                // Operands precede the opcode that uses them, so the expression is rebuilt first
                // and the following opcode decides the statement.
                if (IsTerm())
                    s = Expression();
                switch ((Compiler.IMC)Code[cC++])
                {
                    // POP...
                    case Compiler.IMC.PopVar:
                        s = Indentation() + Compiler.varNames[Code[cC++]] + " = " + s;
                        break;
                    case Compiler.IMC.PopUserVar:
                        s = Indentation() + "V" + Code[cC++].ToString() + " = " + s;
                        break;
                    case Compiler.IMC.PopFlag:
                        s = Indentation() + Compiler.flagNames[Code[cC++]] + " = " + s;
                        break;
                    case Compiler.IMC.SetVar:
                        s = Indentation() + "set " + Compiler.varNames[Code[cC++]] + " = " + s;
                        break;
                    case Compiler.IMC.SetFlag:
                        s = Indentation() + "set " + Compiler.flagNames[Code[cC++]] + " = " + s;
                        break;
                    // CALL
                    case Compiler.IMC.Call:
                        // In statement form, s becomes the argument list; the index byte and two
                        // more bytes are consumed.
                        s = Indentation() + Compiler.Commands[Code[cC++]] + " " + s;
                        cC += 2;
                        break;
                    // IF...
                    case Compiler.IMC.If:
                        s = Indentation() + "if " + s + "\r\n";
                        ++cC;
                        ++Indent;
                        // Counts the if line itself; the end line is counted after the switch.
                        ++cS;
                        // The body returns on IfElse or IfEnd, which sets BlockEnd. A nested if
                        // also sets it, but the body's own terminator comes later and overwrites
                        // it.
                        s += Decompile1();
                        --Indent;
                        // Only a block ended by IfElse has an else branch after it.
                        if (BlockEnd == Compiler.IMC.IfElse)
                        {
                            s += Indentation() + "else\r\n";
                            ++Indent;
                            ++cS;
                            s += Decompile1();
                            --Indent;
                        }
                        s += Indentation() + "end";
                        break;
                    // Consumes one more byte; the else body follows at once and is read by the If
                    // case.
                    case Compiler.IMC.IfElse:
                        ++cC;
                        BlockEnd = Compiler.IMC.IfElse;
                        return Line + s;
                    case Compiler.IMC.IfEnd:
                        BlockEnd = Compiler.IMC.IfEnd;
                        return Line + s;
                    // FOR...
                    case Compiler.IMC.For:
                        // s is the start value and the next expression the limit, after which two
                        // bytes are skipped.
                        s = Indentation() + "for V" + Code[cC++].ToString() + " = " + s + " to ";
                        s += Expression();
                        cC += 2;
                        ++Indent;
                        ++cS;
                        string sStep = Decompile1();
                        // The body returns at ForStep with the step expression as its last,
                        // unterminated line. "   V2 = 1\r\n2" gives step 2. With no newline,
                        // LastIndexOf gives -1, so everything is the step and the body is empty.
                        int iStep = sStep.LastIndexOf('\n') + 1;
                        s += " step " + sStep.Substring(iStep) + "\r\n";
                        s += sStep.Substring(0, iStep);
                        --Indent;
                        s += Indentation() + "end";
                        break;
                    case Compiler.IMC.ForStep:
                        // Skips three bytes and returns the step expression without a newline.
                        cC += 3;
                        return Line + s;
                    // These opcodes, and any opcode not listed, read no operand here. The
                    // expression before them is still emitted as its own unindented line and
                    // counted in cS.
                    case Compiler.IMC.ForTo:
                        break;
                    case Compiler.IMC.ForEnd:
                        break;
                    // WHILE ...
                    case Compiler.IMC.While:
                        s = Indentation() + "while " + s + "\r\n";
                        // While skips one byte as If does; its body ends at WhileEnd, which also
                        // skips one byte.
                        ++cC;
                        ++Indent;
                        ++cS;
                        s += Decompile1();
                        --Indent;
                        s += Indentation() + "end";
                        break;
                    case Compiler.IMC.WhileEnd:
                        ++cC;
                        return Line + s;
                    // MISC
                    case Compiler.IMC.Pop:
                        break;
                    case Compiler.IMC.StVar:
                        break;
                    case Compiler.IMC.StUserVar:
                        break;
                    case Compiler.IMC.IncUserVar:
                        break;
                    case Compiler.IMC.Branch:
                        break;
                    case Compiler.IMC.CBranch:
                        break;
                    case Compiler.IMC.ICBranch:
                        break;
                }
                // Each statement takes one output line; for blocks, the line counted here is the
                // end line.
                Line += s + "\r\n";
                ++cS;
            }
            return Line;
        }
        public static string Decompile(byte[] aCode, int Id)
        {
            if (aCode == null) return null;
            Code = aCode;
            // Header int16 values: offset 4 is the code start, 6 the code length, 8 Jumps, and 12
            // the constant table offset.
            cC = BitConverter.ToInt16(Code, 4);
            nC = cC + BitConverter.ToInt16(Code, 6);
            Jumps = BitConverter.ToInt16(Code, 8);
            Const = BitConverter.ToInt16(Code, 12);
            Indent = 0;
            cS = 1;
            string Line = Decompile1();
            string Path = AppDomain.CurrentDomain.BaseDirectory + "Decompile" + Id.ToString() + ".dcp";
            using (SW = new StreamWriter(Path))
                SW.Write(Line);
            return Line;
        }
    }
}
