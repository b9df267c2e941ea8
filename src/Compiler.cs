using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace LorriLix
{
    static class Compiler
    {
        /// <summary>
        /// Compile user program from symbolic text format to target machine code
        /// </summary>
        /// <param name="aProg">Program text</param>
        /// <returns>Compiled code array</returns>
        public static byte[] Compile(string aProg)
        {
            Prog = aProg;
            // All compiler state is static, so Compile is not reentrant and must not run on two
            // threads at once.
            cS = cP = 0;
            cS1 = -1;
            nP = Prog.Length;
            Code.Clear();
            Labels.Clear();
            Jumps.Clear();
            Const.Clear();
            // The first line marker is written before any code, so a runtime error at the very
            // start still maps to line 1.
            LineNumber();
            Compile1();
            // Compile1 returns early only on END or ELSE. At top level there is no construct for
            // them to close, so any leftover text, or either word on the last line, means a stray
            // terminator.
            if (cP < nP || LexId == END_ID || LexId == ELSE_ID)
            {
                // Unexpected symbol, most likely unroll of IF-ELSE or LOOP-END
                CompileError(LexId == ELSE_ID ? "Unexpected ELSE" : "Unexpected END");
            }
            // Image layout: 32-byte header (4-byte checksum, then 14 shorts), code, then the jump
            // table aligned to 2 and the constant table aligned to 4. Example: 37 code bytes give
            // cs2 = 70; 3 jumps give cs3 = 76; 2 constants give a total of 84.
            int cs1 = 32;                               //  - reserve space for header record (32 bytes = 8 dwords)
            int cs2 = cs1 + Code.Count;
            // Round up to an even offset so the table of 16-bit jump addresses starts on a 2-byte
            // boundary. Example: 69 becomes 70.
            cs2 = (cs2 + 1) & ~1;
            int cs3 = cs2 + 2 * Jumps.Count;
            // Round up to a multiple of 4 so the 32-bit float constants start aligned. Example: 74
            // becomes 76.
            cs3 = (cs3 + 3) & ~3;
            int tProgLen = cs3 + 4 * Const.Count;
            // Every header field is a 16-bit short, so code, tables and total length must each
            // stay below 32768 bytes or the casts wrap.
            short[] Hdr = {
                    (short)cs1, (short)Code.Count,  //  - address and length of the compiled code block
                    (short)cs2, (short)(2 * Jumps.Count),   //  - address and length of the label table
                    (short)cs3, (short)(4 * Const.Count),   //  - address and length of the constants table
                    (short)tProgLen, (short)tProgLen,   //  - overall program length (written twice)
                    (short)0, (short)0, (short)0, (short)0,     //  - reserved (always 0)
                    (short)COMPILER_VERSION, (short)0   //  - compiler version and extra space
					};
            byte[] CompiledProg = new byte[tProgLen];
            // The header starts at offset 4 because bytes 0..3 are kept for the checksum. 14
            // shorts fill the remaining 28 bytes of the 32-byte header.
            Buffer.BlockCopy(Hdr, 0, CompiledProg, 4, 2 * Hdr.Length);  //  - copy header into the binary block
            Buffer.BlockCopy(Code.ToArray(), 0, CompiledProg, cs1, Code.Count); //  - copy program code into the binary block
            Buffer.BlockCopy(Jumps.ToArray(), 0, CompiledProg, cs2, 2 * Jumps.Count);   //  - copy label table into the binary block
            Buffer.BlockCopy(Const.ToArray(), 0, CompiledProg, cs3, 4 * Const.Count);   //  - copy constant table into the binary block
            // The checksum covers everything after the first 4 bytes, header included. It must run
            // after all blocks are copied, and it must not cover its own slot.
            uint adler = Adler32(CompiledProg, 4, tProgLen - 4);    //  - compute checksum
            // BitConverter writes in machine byte order, which is little-endian on the Windows
            // platforms this targets.
            Buffer.BlockCopy(BitConverter.GetBytes(adler), 0, CompiledProg, 0, 4);  //  - copy the checksum into the header
            return CompiledProg;
        }
        /// <summary>
        /// The first-pass compilation: conversion to the intermediate code
        /// </summary>
        static void Compile1()
        {
            LexId = 0;
            while (cP < nP)
            {
                SkipWhites();
                if (!LineEnd())
                {
                    Lex1 = GetWord();
                    // A word followed directly by '=' is an assignment. GetWord has already
                    // skipped spaces, so "V1 = 3" is also treated as one.
                    if (cP < nP && Prog[cP] == '=')
                    {
                        // This is a variable assignment operation
                        Assignment(false);
                    }
                    else
                    {
                        // This may be a command or a control point
                        int Ind;
                        if ((Ind = Array.IndexOf(ControlWords, Lex1)) >= 0)
                        {
                            // Control word IDs are their index in ControlWords offset by IF_ID
                            // (1000), so they never clash with command indices.
                            LexId = (short)(Ind + IF_ID);
                            // A control word (e.g. if/else/loop/end or SET)
                            if (LexId == IF_ID)
                            {
                                // IF
                                Condition();
                            }
                            else if (LexId == FOR_ID)
                            {
                                // FOR
                                ForLoop();
                            }
                            else if (LexId == WHILE_ID)
                            {
                                // WHILE
                                WhileLoop();
                            }
                            else if (LexId == END_ID || LexId == ELSE_ID)
                            {
                                // End of IF or FOR constructs
                                return;
                            }
                            else if (LexId == SET_ID)
                            {
                                // SET reads its own variable name, because Lex1 holds "set" at
                                // this point.
                                Lex1 = GetWord();
                                if (cP >= nP || Prog[cP] != '=')
                                    CompileError("Illegal SET command");
                                else
                                    Assignment(true);
                            }
                        }
                        else if ((Ind = Array.IndexOf(Commands, Lex1)) >= 0)
                        {
                            // A command
                            if (ComTable[Ind].Function)
                            {
                                // This is a function and may not be used out of expression
                                CompileError("Function used out of expression");
                            }
                            // LexId holds the command index only while Command runs. It is reset
                            // to 0 afterwards so a stale value is never taken for a terminator.
                            LexId = (short)Ind;
                            // A command
                            Command(Ind);
                        }
                        else
                        {
                            CompileError("Illegal command");
                        }
                        // The reset keeps a nested construct's END_ID from leaking out, where it
                        // would look like a terminator to the caller.
                        LexId = 0;
                    }
                    if (!LineEnd())
                        CompileError("Extra characters in the end of line");
                }
            }
        }
        /// <summary>
        /// Returns true at end of text or end of line, and consumes every run of CR/LF. Only '\n'
        /// advances the line counter, so CRLF and LF both count one line per break.
        /// </summary>
        static bool LineEnd()
        {
            // End of line - skip all end-of-line characters (e.g. \r \n)
            // and update line number and line code
            if (cP >= nP)
                return true;
            else if (Prog[cP] == '\n' || Prog[cP] == '\r')
            {
                do
                {
                    if (Prog[cP] == '\n')
                        cS++;
                    cP++;
                } while (cP < nP && (Prog[cP] == '\n' || Prog[cP] == '\r'));
                return true;
            }
            else
            {
                // Reaching text that is not a line end emits any pending line markers. This keeps
                // the markers in step with the line the code comes from.
                LineNumbers();
                return false;
            }
        }
        /// <summary>
        /// Skips spaces and tabs. A "//" comment is skipped up to the end of the line but not past
        /// it, so LineEnd still sees the line break.
        /// </summary>
        static void SkipWhites()
        {
            while (cP < nP && (Prog[cP] == ' ' || Prog[cP] == '\t'))
                cP++;
            if (cP < nP - 1 && Prog[cP] == '/' && Prog[cP + 1] == '/')
            {
                while (cP < nP && Prog[cP] != '\n' && Prog[cP] != '\r')
                    cP++;
            }
        }
        /// <summary>
        /// A word is a run of letters, digits and '_', and may be empty. Trailing whitespace is
        /// skipped, so the caller can test the next symbol right away.
        /// </summary>
        static string GetWord()
        {
            int cP1 = cP;
            while (cP < nP && (Char.IsLetterOrDigit(Prog[cP]) || Prog[cP] == '_'))
                cP++;
            string S = Prog.Substring(cP1, cP - cP1);
            SkipWhites();
            return S;
        }
        /// <summary>
        /// Accepts decimal with optional fraction and exponent, "0x" hex integers, and "0#" hex
        /// that gives the bit pattern of a float.
        /// </summary>
        static float GetNumber()
        {
            if (cP >= nP || !(Char.IsDigit(Prog[cP]) || Prog[cP] == '-' || Prog[cP] == '+'))
                CompileError("Number was expected");
            int cP1 = cP;
            float Result;
            // cP is advanced past the first symbol here in every case. The decimal branch below
            // continues from the second symbol.
            if (++cP < nP && Prog[cP1] == '0' && (Prog[cP] == 'x' || Prog[cP] == '#'))
            {
                // This is a hexadecimal number
                char HexKind = Prog[cP++];
                cP1 = cP;
                if (cP >= nP || !IsHexDigit(Prog[cP]))
                    CompileError("Number was expected");
                // The hex digits are not limited in length, and Convert.ToInt64 throws on more
                // than 16 of them.
                while (++cP < nP && IsHexDigit(Prog[cP]))
                    ;
                long[] tInt = new long[1];
                tInt[0] = Convert.ToInt64(Prog.Substring(cP1, cP - cP1), 16);
                if (HexKind == 'x')
                {
                    // This is an integer hex number
                    Result = tInt[0];
                }
                else
                {
                    // This is a floating-point hex number
                    float[] tFloat = new float[1];
                    // Copies the low 4 bytes of the long, so on a little-endian machine the hex
                    // digits are taken as the raw IEEE-754 single bits.
                    Buffer.BlockCopy(tInt, 0, tFloat, 0, 4);
                    Result = tFloat[0];
                }
            }
            else
            {
                // This is (hopefully) decimal number
                while (cP < nP && Char.IsDigit(Prog[cP]))
                    cP++;
                if (cP < nP && Prog[cP] == '.')
                {
                    // This is a floating point number
                    while (++cP < nP && Char.IsDigit(Prog[cP]))
                        ;
                }
                if (cP < nP && (Prog[cP] == 'e' || Prog[cP] == 'E'))
                {
                    // This number has the exponent
                    if (++cP < nP && (Prog[cP] == '+' || Prog[cP] == '-'))
                        cP++;
                    while (cP < nP && Char.IsDigit(Prog[cP]))
                        cP++;
                }
                // Uses the invariant culture so that '.' is always the decimal point, whatever the
                // user's regional settings. A lone sign with no digits makes Convert throw here.
                Result = Convert.ToSingle(Prog.Substring(cP1, cP - cP1), CultureInfo.InvariantCulture);
            }
            SkipWhites();
            return Result;
        }
        public static bool IsHexDigit(char C)
        {
            if (Char.IsDigit(C)) return true;
            if (C >= 'A' && C <= 'F') return true;
            if (C >= 'a' && C <= 'f') return true;
            return false;
        }
        static int FindCom(string S)
        {
            int Ind;
            if ((Ind = Array.IndexOf(Commands, S)) >= 0)
                return Ind;
            if ((Ind = Array.IndexOf(ControlWords, S)) >= 0)
                return Ind + IF_ID;
            return -1;
        }
        /// <summary>
        /// Looks up names in this order: user variables V0..V(nUserVars-1), then flag names that
        /// contain '_', then system variable names. It returns Vars.Unknown (-1) when nothing
        /// matches, an empty name included.
        /// </summary>
        static Vars FindVar(string S)
        {
            // Find a variable id by name. Return -1 if a name is not recognized.
            if (S.Length > 0 && S[0] == 'V')
            {
                // User integer variable VVV
                try
                {
                    // Convert.ToByte throws on non-digits or on values above 255. The empty catch
                    // turns that into "not a user variable", so names like "VEL" fall through to
                    // the system variables.
                    byte B = Convert.ToByte(S.Substring(1));
                    if (B < (int)Vars.nUserVars)
                        return Vars.UserVars + B;
                }
                catch
                {
                }
            }
            if (S.IndexOf('_') >= 0)
            {
                // This might be a flag
                int Ind;
                if ((Ind = Array.IndexOf(flagNames, S)) >= 0)
                    return Vars.Flags + (byte)Ind;
            }
            // The system variable ID is the index in varNames, so varNames and VarsTag must list
            // names in the same order as the Vars enum from POS to UHR.
            return (Vars)Array.IndexOf(varNames, S);
        }
        /// <summary>
        /// Builds the tag mask for a variable ID. System variables and flags combine their kind bit
        /// with their table entry. User variables are never read-only or settable.
        /// </summary>
        public static ushort GetVarTag(Vars V)
        {
            if (V < Vars.UserVars)
            {
                // A system variable
                return (ushort)(VT_SYSTEM | VarsTag[(short)V]);
            }
            else if (V < Vars.Flags)
            {
                // A user variable
                return VT_USER;
            }
            else
            {
                // A flag
                return (ushort)(VT_FLAG | FlagsTag[V - Vars.Flags]);
            }
        }
        /// <summary>
        /// Emits each argument expression in order, then a Call record of 4 bytes: opcode, command
        /// index, address type, and the number of values left on the stack.
        /// </summary>
        static void Command(int iCom)
        {
            int nArgs = ComTable[iCom].nArgs;
            int Args1 = 0;
            for (int I = 0; I < nArgs; I++)
            {
                // A comma before an argument always means it is present. A missing optional
                // argument is pushed as NaN, which the target reads as "use the default".
                if (cP < nP && Prog[cP] == ',')
                {
                    // Non-first arguments might start with the comma and may be omitted
                    cP++;
                    Expression();
                }
                else
                {
                    if (I == 0)
                    {
                        // This might be a command line argument
                        if (cP < nP && Prog[cP] == '"')
                        {
                            string S;
                            // A quoted first argument is placed inline as Skip, length and raw
                            // bytes instead of being pushed. Each character is cut to its low
                            // byte, and the length byte limits the string to 255 characters.
                            if ((S = GetString()) != null)
                            {
                                // This is a command line argument
                                Args1++;
                                Code.Add((byte)IMC.Skip);
                                Code.Add((byte)S.Length);
                                for (int K = 0; K < S.Length; K++)
                                    Code.Add((byte)S[K]);
                            }
                        }
                        else if (ComTable[iCom].nMandatoryArgs == 0 && (cP >= nP || Prog[cP] == '\n' || Prog[cP] == '\r'))
                        {
                            // An optional first argument omitted at the end of the line
                            PushConst(Single.NaN);
                        }
                        else
                        {
                            // This is an expression yielding the command line argument
                            Expression();
                        }
                    }
                    else
                    {
                        // Arguments other than the first must start with the comma
                        // unless they are omitted
                        if (I < ComTable[iCom].nMandatoryArgs)
                        {
                            // This is a mandatory argument
                            CompileError("Missed argument(s)");
                        }
                        else
                        {
                            // Push NaN yielding to the default value
                            PushConst(Single.NaN);
                        }
                    }
                }
            }
            Code.Add((byte)IMC.Call);
            Code.Add((byte)iCom);
            // Functions are tagged StandardFunc. Plain commands get 10 (0x0A), which is not a
            // member of AddressType.
            Code.Add(ComTable[iCom].Function ? (byte)AddressType.StandardFunc : (byte)10);
            // With the NaN padding, the stack count is always nArgs minus any inline string
            // argument.
            Code.Add((byte)(nArgs - Args1));
        }
        /// <summary>
        /// Assignment: the name is already in Lex1 and cP is on '='. The expression value is popped
        /// into the target. Set selects the SET opcodes and checks VT_SET instead of VT_READONLY.
        /// </summary>
        static void Assignment(bool Set)
        {
            // Variable assignment (it is assumed that the variable name is already read to Lex1)
            AssignVar = FindVar(Lex1);
            if (AssignVar < 0)
                CompileError("Illegal command");
            // GetVarTag is called before the AssignVar < 0 check can stop it, because CompileError
            // throws. A value of -1 here therefore never reaches the tag tables.
            ushort tag = GetVarTag(AssignVar);
            if (Set)
            {
                // SET can be used only with variables/flags marked as settable
                if ((tag & VT_SET) == 0)
                {
                    CompileError("SET cannot be used with this variable");
                }
            }
            else
            {
                // Check that this variable can be modified
                if ((tag & VT_READONLY) != 0)
                {
                    CompileError("Assignment to read-only variable");
                }
            }
            // Skips the '=' so the expression starts right after it.
            cP++;
            Expression();
            // Write POP or SETxxx command
            if ((tag & VT_SYSTEM) != 0)
            {
                Code.Add(Set ? (byte)IMC.SetVar : (byte)IMC.PopVar);
                Code.Add((byte)AssignVar);
            }
            else if ((tag & VT_USER) != 0)
            {
                Code.Add((byte)IMC.PopUserVar);
                // User variables and flags are written as a one-byte offset from their base, so a
                // base ID never appears in the code.
                Code.Add((byte)(AssignVar - Vars.UserVars));
            }
            else
            {
                Code.Add(Set ? (byte)IMC.SetFlag : (byte)IMC.PopFlag);
                Code.Add((byte)(AssignVar - Vars.Flags));
            }
        }
        /// <summary>
        /// Condition is  if(cond)/else/end
        /// </summary>
        static void Condition()
        {
            // Keeps the IF line so that a missing END is reported at the IF, not at the end of the
            // text.
            var cS1 = cS;           // Save actual source line number
            Expression();           // Compute expression value
            // Label indices are written as one byte, so a program can hold at most 256 labels in
            // all.
            int LabElse = DefineLabel(null, -1);
            Code.Add((byte)IMC.If);
            Code.Add((byte)LabElse);
            if (!LineEnd())
                CompileError("Extra characters in the end of line");
            Compile1();
            if (LexId == ELSE_ID)
            {
                // "ELSE" expression
                if (!LineEnd())
                    CompileError("Extra characters in the end of line");
                int LabElseEnd = DefineLabel(null, -1);
                Code.Add((byte)IMC.IfElse);
                Code.Add((byte)LabElseEnd);
                // The IF-branch label is set after the IfElse record, so a false condition jumps
                // straight into the ELSE branch.
                DefineLabel(Labels[LabElse], (short)Code.Count);    //  Complete IF-branch
                Compile1();         // Compile ELSE branch 
                DefineLabel(Labels[LabElseEnd], (short)Code.Count); //  Complete ELSE-branch
            }
            else
            {
                // No "ELSE" expression
                DefineLabel(Labels[LabElse], (short)Code.Count);    //  Complete IF-branch
            }
            Code.Add((byte)IMC.IfEnd);
            if (LexId != END_ID)
            {
                // The ELSE branch ends only at END, because a second ELSE returns with LexId set
                // to ELSE_ID. It is then reported here as "IF without END".
                cS = cS1;       // Restore source line number
                CompileError("IF without END");
            }
        }
        /// <summary>
        /// Emits: start, For var, LabFor:, limit, ForTo LabEnd, body, step, ForStep var, ForEnd
        /// LabFor, LabEnd:. The step expression is parsed before the body but emitted after it.
        /// </summary>
        static void ForLoop()
        {
            // FOR var = start to end [step]
            // Body
            // END
            var cS1 = cS;       // Save actual source line number
            Lex1 = GetWord();
            // LineEnd is tested first so that Prog[cP] is never read past the end of the text.
            if (LineEnd() || Prog[cP] != '=')
                CompileError("'=' expected");
            Vars LoopVar = FindVar(Lex1);
            // Only V0..V19 can be loop counters, because the For and ForStep operands are one-byte
            // offsets from UserVars.
            if (LoopVar < Vars.UserVars || LoopVar >= Vars.Flags)
                CompileError("Only user variable can be used in FOR operator");
            cP++;

            Expression();
            Code.Add((byte)IMC.For);
            Code.Add((byte)(LoopVar - Vars.UserVars));
            // "to" and "step" are matched exactly in lower case, the same as every other keyword.
            if (GetWord() != "to")
                CompileError("FOR loop without TO");
            // LabFor points after the start value is stored, so ForEnd jumps back to re-evaluate
            // the limit on every pass.
            int LabFor = DefineLabel(null, (short)Code.Count);
            int LabEnd = DefineLabel(null, -1);
            Expression();
            Code.Add((byte)IMC.ForTo);
            Code.Add((byte)LabEnd);
            // Temporarily change code generation target to compile "step" expressions separately
            var Code1 = Code;
            // Step code goes to a separate buffer because it must come after the body but is
            // written on the FOR line.
            Code = new List<byte>();
            // Starts the step buffer with a marker for the FOR line, so that runtime errors in the
            // step, which runs after the body, report the FOR line.
            LineNumber();
            if (GetWord() == "step")
            {
                Expression();
            }
            else
            {
                // Default step is 1.
                PushConst(1);
            }
            var Code2 = Code;
            // Code must be restored before the body compiles, or the body would go into the step
            // buffer.
            Code = Code1;   // Restore code generation target
            if (!LineEnd())
                CompileError("Extra characters in the end of line");
            Compile1();
            if (LexId != END_ID)
            {
                cS = cS1;       // Restore source line number
                CompileError("FOR loop without END");
            }

            // First, repeat code block to compute the loop variable increment
            Code.AddRange(Code2);
            Code.Add((byte)IMC.ForStep);
            Code.Add((byte)(LoopVar - Vars.UserVars));

            Code.Add((byte)IMC.ForEnd);
            Code.Add((byte)LabFor);
            // Set after ForEnd, so ForTo exits the loop past the back-jump.
            DefineLabel(LabEnd, (short)Code.Count);
        }
        /// <summary>
        /// Emits: LabWhile:, cond, While LabEnd, body, WhileEnd LabWhile, LabEnd:. The condition is
        /// re-checked on every pass.
        /// </summary>
        static void WhileLoop()
        {
            var cS1 = cS;       // Save actual source line number
            int LabWhile = DefineLabel(null, (short)Code.Count);
            int LabEnd = DefineLabel(null, -1);
            Expression();
            Code.Add((byte)IMC.While);
            Code.Add((byte)LabEnd);
            if (!LineEnd())
                CompileError("Extra characters in the end of line");
            Compile1();
            if (LexId != END_ID)
            {
                cS = cS1;       // Restore source line number
                CompileError("WHILE loop without END");
            }
            Code.Add((byte)IMC.WhileEnd);
            Code.Add((byte)LabWhile);
            DefineLabel(LabEnd, (short)Code.Count);
        }
        /// <summary>
        /// Expression levels from loosest to tightest: &amp; | ^, then comparisons, then + -, then
        /// * /, then unary signs and parentheses. Each level is left-associative and written in
        /// postfix order.
        /// </summary>
        static void Expression()
        {
            Expression1();
            while (true)
            {
                // Check if there is an operator in the expression
                byte Op = (cP < nP) ? (Prog[cP] == '&' ? (byte)IMC.OpAnd : (Prog[cP] == '|' ? (byte)IMC.OpOr : (Prog[cP] == '^' ? (byte)IMC.OpXor : (byte)0))) : (byte)0;
                if (Op == 0) break;     // No more operators
                cP++;                   // Skip the operator symbol
                Expression1();          // Get a term after the operator
                Code.Add(Op);           // Write an operator code to the output code
            }
        }
        static void Expression1()
        {
            Expression2();
            while (true)
            {
                // Check if there is an operator in the expression
                char Ch = (cP < nP) ? Prog[cP] : ' ';
                // Comparisons sit below + and -, so "a+1<b" compares the sums. A single '=' means
                // equality, and that is what makes "x = y = 1" assign the comparison result.
                byte Op = (byte)(Ch == '=' ? (byte)IMC.OpEqu : (Ch == '<' ? (byte)IMC.OpLess : (Ch == '>' ? (byte)IMC.OpMore : (byte)0)));
                if (Op == 0) break;     // No more operators
                cP++;                   // Skip the operator symbol
                Ch = (cP < nP) ? Prog[cP] : ' ';
                // Check if the operator is two-symbol
                if (Op == (byte)IMC.OpLess && Ch == '>')
                {
                    Op = (byte)IMC.OpNequ;
                    cP++;
                }
                else if (Op == (byte)IMC.OpLess && Ch == '=')
                {
                    Op = (byte)IMC.OpLessEqu;
                    cP++;
                }
                else if (Op == (byte)IMC.OpMore && Ch == '=')
                {
                    Op = (byte)IMC.OpMoreEqu;
                    cP++;
                }
                Expression2();          // Get a term after the operator
                Code.Add(Op);           // Write an operator code to the output code
            }
        }
        static void Expression2()
        {
            Expression3();
            while (true)
            {
                // Check if there is an operator in the expression
                byte Op = (cP < nP) ? (Prog[cP] == '+' ? (byte)IMC.OpAdd : (Prog[cP] == '-' ? (byte)IMC.OpSub : (byte)0)) : (byte)0;
                if (Op == 0) break;     // No more operators
                cP++;                   // Skip the operator symbol
                Expression3();          // Get a term after the operator
                Code.Add(Op);           // Write an opcode
            }
        }
        static void Expression3()
        {
            Expression4();
            while (true)
            {
                // Check if there is an operator in the expression
                byte Op = (cP < nP) ? (Prog[cP] == '*' ? (byte)IMC.OpMul : (Prog[cP] == '/' ? (byte)IMC.OpDiv : (byte)0)) : (byte)0;
                if (Op == 0) break;     // No more operators
                cP++;                   // Skip the operator symbol
                Expression4();          // Get a term after the operator
                Code.Add(Op);           // Write an opcode
            }
        }
        /// <summary>
        /// A unary sign applies only to the single term after it. '+' emits nothing, and "-(x)" is
        /// not accepted, because Term does not parse parentheses.
        /// </summary>
        static void Expression4()
        {
            // Unary + or - operators (applied to a single term only)
            SkipWhites();
            if (cP >= nP)
                CompileError("Unexpected end of line within expression");
            char C = Prog[cP];
            if (C == '+' || C == '-')
            {
                cP++;
                SkipWhites();
                Term();
                if (C == '-')
                {
                    Code.Add((byte)IMC.OpMinus);
                }
            }
            else if (C == '(')
            {
                cP++;
                Expression();
                // Checking LineEnd first keeps ')' from being looked for past the end of the line.
                if (LineEnd() || Prog[cP] != ')')
                    CompileError("Unpaired ()");
                cP++;
            }
            else
                Term();
            SkipWhites();
        }
        /// <summary>
        /// A term starting with a digit or sign is a number. Anything else is a variable, flag or
        /// function call.
        /// </summary>
        static void Term()
        {
            // Expression term is either a variable name or a number
            if (Char.IsDigit(Prog[cP]) || Prog[cP] == '-' || Prog[cP] == '+')
            {
                // Push numerical constant
                float K = GetNumber();
                PushConst(K);
            }
            else
            {
                string VarName = GetWord();
                if (VarName == "")
                    CompileError("Illegal term in expression");
                Vars Var = FindVar(VarName);
                // Functions are found only after no variable name matches, so a variable name
                // always hides a function of the same name.
                if (Var == Vars.Unknown)
                {
                    // Check if this is a function call
                    int Ind;
                    if ((Ind = Array.IndexOf(Commands, VarName)) >= 0 && ComTable[Ind].Function)
                    {
                        // This is a standard function call
                        if (LineEnd() || Prog[cP] != '(')
                            CompileError("'(' expected");
                        cP++;
                        // Command reads the arguments inside the parentheses. A function always
                        // uses StandardFunc, so all nArgs values end up on the stack.
                        Command(Ind);
                        if (LineEnd() || Prog[cP] != ')')
                            CompileError("Unpaired ()");
                        cP++;
                    }
                    else
                    {
                        CompileError("Unknown variable name");
                    }
                }
                else if (Var < Vars.UserVars)
                {
                    // System variable
                    Code.Add((byte)IMC.PushVar);
                    Code.Add((byte)Var);
                }
                else if (Var < Vars.Flags)
                {
                    // User variable
                    Code.Add((byte)IMC.PushUserVar);
                    Code.Add((byte)(Var - Vars.UserVars));
                }
                else
                {
                    // A flag
                    Code.Add((byte)IMC.PushFlag);
                    Code.Add((byte)(Var - Vars.Flags));
                }
            }
        }
        /// <summary>
        /// Mark the output code with line number marker
        /// </summary>
        static void LineNumber()
        {
            // Line number counts from 1
            int S = cS + 1;
            Code.Add((byte)((int)IMC.Line0 + (S >> 8)));
            Code.Add((byte)(S & 0xff));
            cS1 = cS;
        }
        /// <summary>
        /// Mark numbers for all output lines with no markers (typically generated by FOR-operator expressions).
        /// Use actual source line number only in these markers.
        /// </summary>
        static void LineNumbers()
        {
            while (cS1 < cS)
            {
                // Line number counts from 1
                int S = cS1 + 1 + 1;
                Code.Add((byte)((int)IMC.Line0 + (S >> 8)));
                Code.Add((byte)(S & 0xff));
                cS1++;
            }
        }
        /// <summary>
        /// Equal constants are stored only once. The index is one byte, so at most 256 different
        /// constants are usable. NaN never equals itself, so every NaN default adds a new entry.
        /// </summary>
        static void PushConst(float C)
        {
            int Ind = Const.IndexOf(C);
            if (Ind < 0)
            {
                Ind = Const.Count;
                Const.Add(C);
            }
            Code.Add((byte)IMC.PushConst);
            Code.Add((byte)Ind);
        }
        static string GetString()
        {
            // Parse a string constant
            // It is assumed that the current position points to the opening "
            cP++;
            int cn1 = cP;
            while (cP < nP && Prog[cP] != '"' && Prog[cP] != '\n' && Prog[cP] != '\r')
                cP++;
            // A string cannot span lines. A closing quote is required before the line break.
            if (cP >= nP || Prog[cP] != '"')
                CompileError("String not terminated");
            int len = cP - cn1;
            cP++;
            return Prog.Substring(cn1, len);
        }
        /// <summary>
        /// With a null name, makes a new numbered label. Otherwise finds the named label, or adds
        /// it. An address of -1 means "declared but not yet placed". Setting the address of an
        /// already placed label is an error.
        /// </summary>
        static int DefineLabel(string L, short Addr)
        {
            // Declare new label or mark the address of the already declared one
            int Ind;
            if (L == null)
            {
                // Make auto name
                L = "$$$L" + ++AutoLabel;
                Ind = -1;
            }
            else
                Ind = Labels.IndexOf(L);
            if (Ind >= 0)
            {
                // This label was already declared or was created by "branch" operator
                if (Jumps[Ind] >= 0 && Addr >= 0)
                    CompileError("Label was already declared");
                if (Addr >= 0)
                {
                    Jumps[Ind] = Addr;
                }
            }
            else
            {
                Ind = Labels.Count;
                Labels.Add(L);
                Jumps.Add(Addr);
            }
            return Ind;
        }
        /// <summary>
        /// Patches the address of a label by index, with no duplicate check. Control structures use
        /// it to place forward labels.
        /// </summary>
        static int DefineLabel(int Ind, short Addr)
        {
            // Declare new label or mark the address of the already declared one
            Jumps[Ind] = Addr;
            return Ind;
        }
        public static uint Adler32(byte[] Code, int Offset, int Count)
        {
            // Checksum for the compiled program
            uint Sum1 = 1, Sum2 = 0;
            // MOD_ADLER is 65521, the largest prime below 2^16. Each sum stays below it and is
            // reduced with a subtraction, because one added byte of at most 255 cannot go past
            // twice the modulus.
            for (int I = Offset; I < Offset + Count; I++)
            {
                Sum1 += Code[I];
                if (Sum1 >= MOD_ADLER) Sum1 -= MOD_ADLER;
                Sum2 += Sum1;
                if (Sum2 >= MOD_ADLER) Sum2 -= MOD_ADLER;
            }
            // Packs Sum2 into the high 16 bits and Sum1 into the low 16 bits. Example: the single
            // byte 0x01 gives Sum1 = 2, Sum2 = 2, so the result is 0x00020002.
            return (Sum2 << 16) | Sum1;
        }
        static void CompileError(string Mes)
        {
            // Show compilation error message and highlight proper line
            Exception E = new Exception(Mes + " in line " + (cS + 1));
            E.Data.Add("Line", cS + 1);
            throw (E);
        }
        /// <summary>
        /// Fills parallel arrays of names and IDs. System variables and flags are kept only when
        /// their tag has every bit in Filter. User variables are added without filtering.
        /// </summary>
        public static void GetVarList(out string[] aNames, out short[] aIds, ushort Options, ushort Filter)
        {
            // Variable/flag list for reflective methods in user interface
            int nV = varNames.Length;
            if ((Options & GVL_NONE) != 0)
                nV++;
            if ((Options & GVL_USER) != 0)
                nV += (int)Vars.nUserVars;
            if ((Options & GVL_FLAGS) != 0)
                nV += (int)Vars.nFlags;
            // nV is only the starting capacity. Filtering can leave fewer entries.
            List<string> Lst1 = new List<string>(nV);
            List<short> Lst2 = new List<short>(nV);
            if ((Options & GVL_NONE) != 0)
            {
                // The placeholder is a single space, so it sorts before any name and is still at
                // index 0 when it is renamed below.
                Lst1.Add(" ");
                Lst2.Add(-1);
            }
            for (short I = 0; I < varNames.Length; I++)
            {
                // Pass/filter system variables only
                if ((VarsTag[I] & Filter) == Filter)
                {
                    Lst1.Add(varNames[I]);
                    Lst2.Add(I);
                }
            }
            if ((Options & GVL_USER) != 0)
            {
                for (short I = 0; I < (int)Vars.nUserVars; I++)
                {
                    Lst1.Add("V" + I);
                    Lst2.Add((short)(Vars.UserVars + I));
                }
            }
            if ((Options & GVL_FLAGS) != 0)
            {
                // Pass/filter flags only
                for (short I = 0; I < (int)Vars.nFlags; I++)
                {
                    if ((FlagsTag[I] & Filter) == Filter)
                    {
                        Lst1.Add(flagNames[I]);
                        Lst2.Add((short)(Vars.Flags + I));
                    }
                }
            }
            aNames = Lst1.ToArray();
            aIds = Lst2.ToArray();
            if ((Options & GVL_SORT) != 0)
            {
                // Sorts the names and carries the IDs along, so each name stays paired with its
                // ID.
                Array.Sort(aNames, aIds);
            }
            if ((Options & GVL_NONE) != 0)
            {
                // Renamed after sorting so that "none" is still the first entry and is not sorted
                // in among the names.
                aNames[0] = "none";
            }
        }
        const int COMPILER_VERSION = 1;                                                                     //  - compiler version
        const uint MOD_ADLER = 65521;                   //  - modulus of the Adler-32 checksum
        //  Variable tags (in varTag[] and flagTag[] arrays)
        public const ushort VT_SYSTEM = 0x0001;         //  - this is a system variable having the ID lower than Vars.UserVars
        public const ushort VT_USER = 0x0002;           //  - this is a user variable
        public const ushort VT_FLAG = 0x0004;           //  - this is a flag
        public const ushort VT_READONLY = 0x0010;       //  - this is a read-only variable/flag (cannot be assigned by user program)
        public const ushort VT_SET = 0x0020;            //  - this is a variable/flag that can be assigned by SET command
        public const ushort VT_FLASH = 0x0040;          //  - this variable/flag is saved in persistent memory upon shutdown
        public const ushort VT_POS = 0x0100;            //  - a variable/flag that may be consider as final position and used by NMOVE command
        //  GetVarList options
        public const int GVL_NONE = 0x0001;                                 //  - include " none" entry (it is expected to be empty string), with the ID equal to -1
        public const int GVL_USER = 0x0002;                                 //  - include user variables
        public const int GVL_FLAGS = 0x0004;                                //  - include flags
        public const int GVL_SORT = 0x1000;                 //  - request to sort the list alphabetically
			                                                    //    (otherwise the order of elements is the same as in corresponding arrays and enums:
			                                                    //    1) System variables going in the order of Vars enum, 2) 20 user variables going in the order of Vars enum 
			                                                    //    3) Flags going in the order of Vars enum
        //  Control word IDs (index in ControlWords + IF_ID)
        public const short IF_ID = 1000;
        public const short ELSE_ID = 1001;
        public const short END_ID = 1002;
        public const short FOR_ID = 1003;
        public const short TO_ID = 1004;
        public const short STEP_ID = 1005;
        public const short WHILE_ID = 1006;
        public const short SET_ID = 1007;
        //  Compiler state
        static string Prog;         //  - program text
        /// <summary>
        /// Counts '\n' characters seen so far. Constructs set it back to their start line before
        /// reporting a missing END.
        /// </summary>
        static int cS;              //  - current source line (counts from 0)
        /// <summary>
        /// Starts at -1 each compile so that LineNumbers fills in markers from the first line on.
        /// </summary>
        static int cS1;             //  - last source line marked in the output code
        static int cP;              //  - current position in the program text
        static int nP;              //  - program text length
        static string Lex1;         //  - last parsed word
        static int LexId;           //  - ID of the last parsed command or control word
        static Vars AssignVar;      //  - variable being assigned
        //  Tags for standard commands
        public struct ComDe
        {
            public string Name;         //  - names of system commands
            public short Id;            //  - IMC code that will call the command
            public short nArgs;         //  - maximal number of command arguments
            public short nMandatoryArgs;//  - number of mandatory command arguments (nMandatoryArgs <= nArgs)
            /// <summary>
            /// Function entries can only be used inside expressions, and their arguments are always
            /// pushed in full.
            /// </summary>
            public bool Function;   //  - this entry is actually a standard function, so this tag has to be set at the end of the record
            //  This version is provided for compatibility with the other preexisting tables
            public ComDe(string aName, short aId, short anArgs, short anMandatoryArgs)
            {
                Name = aName; Id = aId; nArgs = anArgs; nMandatoryArgs = anMandatoryArgs;
                Function = false;
            }
            public ComDe(string aName, short aId, short anArgs, short anMandatoryArgs, bool aFunction)
            {
                Name = aName; Id = aId; nArgs = anArgs; nMandatoryArgs = anMandatoryArgs;
                Function = aFunction;
            }
        }
        //  Addressing schemes for command invocation
        public enum AddressType
        {
            Stack = 0x00,           //  - popped from the stack
            ImmSigned = 0x10,       //  - immediate signed
            ImmUnsigned = 0x20,     //  - immediate unsigned
            Var32 = 0x30,           //  - system/user variables or flags
            Var16 = 0x50,           //  - integer system/user variables only
            StandardFunc = ImmSigned,   //  - for standard functions stack contains full argument set regardless of whether they are mandatory args or not
        }
        //  Internal machine code (IMC) commands
        public enum IMC : byte
        {
            PushVar = 0x01,         //  - push system variable (0x30)
            PushUserVar = 0x02,     //  - push user variable (0x32)
            PushFlag = 0x03,        //  - push flag (0x34)
            PushConst = 0x04,       //  - push constant (0x24)
            PushImmSigned = 0x05,   //  - push small signed integer (0x14)
            PushImmUnsigned = 0x06, //  - push small unsigned integer  (0x24)
            PopVar = 0x07,          //  - assign from stack to variable (0x30)
            PopUserVar = 0x08,      //  - assign from stack to user variable (0x32)
            PopFlag = 0x09,         //  - assign from stack to flag (0x34)
            Pop = 0x0A,             //  - discard stack top
            StVar = 0x0B,           //  - store system variable without popping from stack (0x30)
            StUserVar = 0x0C,       //  - store user variable without popping from stack (0x32)
            IncUserVar = 0x0D,      //  - increment integer user variable (push number from stack, assign to the variable and increment it) used by FOR (0x32)
            SetVar = 0x0E,          //  - set an integer system variable/flag (0x30)
            SetFlag = 0x0F,         //  - set a flag by user (0x30)
            DiscardFunctionArgs = 0x10, //  - discard remaining arguments of a standard function - something went wrong and is now cleaning up
                                        //  Unary and binary operators
            OpInv = 0x14,           //  - inversion (binary NOT)
            OpNot = 0x15,           //  - logical NOT
            OpMinus = 0x16,         //  - negation (arithmetical NOT)
            OpPlus = 0x17,          //  - plus sign (currently not compiled because +x does not change anything)
            OpAnd = 0x28,           //  - logical and binary AND
            OpOr = 0x29,            //  - logical and binary OR
            OpXor = 0x2A,           //  - binary XOR
            OpEqu = 0x32,           //  - compare for equal
            OpNequ = 0x33,          //  - compare for not equal
            OpLess = 0x34,          //  - compare for less
            OpMore = 0x35,          //  - compare for more
            OpLessEqu = 0x36,       //  - compare for less or equal
            OpMoreEqu = 0x37,       //  - compare for more or equal
            OpAdd = 0x3C,           //  - addition or string concatenation
            OpAdd1 = 0x3D,          //  - add one to integer variable (value is taken from var32 entry); used by FOR-loop
            OpSub = 0x3E,           //  - subtraction
            OpMul = 0x46,           //  - multiplication
            OpDiv = 0x47,           //  - division
            Call = 0x64,            //  - call a standard command
            Branch = 0x65,          //  - unconditional branch
            CBranch = 0x66,         //  - conditional branch (if the expression on top of stack is true)
            ICBranch = 0x67,        //  - inverse conditional branch (if the expression on top of stack is false)
            For = 0x68,             //  - FOR loop beginning
            ForTo = 0x69,           //  - FOR loop -> TO
            ForStep = 0x6A,         //  - FOR loop -> TO modification
            ForEnd = 0x6B,          //  - FOR loop END
            If = 0x6C,              //  - IF statement: Accepts condition on top of stack
            IfElse = 0x6D,          //  - IF statement: ELSE branch
            IfEnd = 0x6E,           //  - IF statement: END
            While = 0x6F,           //  - WHILE loop: accepts condition on the top of stack
            WhileEnd = 0x70,        //  - WHILE loop: END (jump back to WHILE command)
            Skip = 0x71,            //  - Skip next compiled operator/operand (e.g. command line argument)
            Line0 = 0xf0,           //  - Line0..Line15 markers are 0xF0 + high bits of the source line number
        }
        //  Variable numeric types
        public enum NumType : byte
        {
            NT_FLOAT = 0,       //  - floating-point variable: may be read, may not be assigned (read-only), 4 address bytes
            NT_INT32 = 1,       //  - signed 32-bit integer: may be read and assigned, 4 address bytes
            NT_FLAG = 2         //  - 32-bit integer flag accessed by bit index: may be read and assigned, 2 address bytes
        }
        //  System variable names (for compiler)
        public enum Vars : short
        {
            Unknown = -1,       //  - unknown variable (or command name)
            POS,
            VEL,
            ACC,
            DEC,
            KDEC,

            TPOS,
            RPOS,
            RVEL,
            RACC,
            FPOS,
            FVEL,
            FACC,
            PE,

            KP,
            KV,
            KI,
            LI,
            BQA1,
            BQA2,
            BQB0,
            BQB1,
            BQB2,

            ENR,
            MFREQ,
            SPRD,
            DMODE,
            MFREQ1,

            PWMZERO,
            PWMMIN,
            PWMMAX,
            AIN0,
            AIN1,
            AIN2,
            AIN3,
            AOUT0,
            AOUT1,
            AOUT2,
            AOUT3,
            TIME,
            DOL,
            DZMIN,
            DZMAX,
            ZFF,
            FRP,
            FRN,
            DOUT,
            SCO,
            SLP,
            SLN,
            PEL,
            TEL,
            MTL,
            POSI,
            DOFFS,
            PPW,
            AIN4,
            AIN5,
            AIN6,
            AIN7,
            AIN8,
            AIN9,
            AIN10,
            AIN11,
            AIN12,
            AIN13,
            AIN14,
            AIN15,
            BQ2A1,
            BQ2A2,
            BQ2B0,
            BQ2B1,
            BQ2B2,
            UHR,
            /// <summary>
            /// Must equal the number of members from POS to UHR, and the length of varNames and
            /// VarsTag.
            /// </summary>
            nSystemVars = 67,
            //  Below are all other meaningful system variables
            Status = 900,               //  - drive status register
            ProgStatus = 901,           //  - program execution status
            SafetyDisable = 902,        //  - signal source disabling PWM outputs
            SafetyInvert = 903,         //  - bit mask of safety inputs for which polarity has to be inverted
            SafetyStatus = 904,         //  - bit mask of active safety signal sources
            IoDirection = 905,          //  - I/O direction setup
            HoldBlackout = 906,         //  - for AUTH block command from the digital inputs
            PwmLimit = 907,             //  - don't use max and min PWM limit until the servo gets to the "zero deadzone" - this is to provide soft starts
            AinStatus = 908,            //  - module mode for analog inputs
            Shutter1Ctrl = 920,         //  - shutter-1 control variable
            Shutter1State = 921,        //  - shutter-1 current state variable
            Shutter1Result = 922,       //  - shutter-1 move result
            Shutter1TsPos = 923,        //  - shutter-1 transition state sensor position
            Shutter1LsLevel = 924,      //  - shutter-1 light sensor level
            Shutter1Position = 925,     //  - shutter-1 current position
            Shutter1TravelDim = 926,    //  - shutter-1 travel dimension
            Shutter1LimitDim = 927,     //  - shutter-1 limiter movement distance
            Shutter2Ctrl = 930,         //  - shutter-2 control variable
            Shutter2State = 931,        //  - shutter-2 current state variable
            Shutter2Result = 932,       //  - shutter-2 move result
            Shutter2TsPos = 933,        //  - shutter-2 transition state sensor position
            Shutter2LsLevel = 934,      //  - shutter-2 light sensor level
            Shutter2Position = 935,     //  - shutter-2 current position
            Shutter2TravelDim = 936,    //  - shutter-2 travel dimension
            Shutter2LimitDim = 937,     //  - shutter-2 limiter movement distance
            ProgSum = 950,              //  - expected program checksum (NOT USED)
            ProgLength = 951,           //  - expected program length (NOT USED)
            UartAddr = 990,             //  - UART interface address
            I2cAddr = 991,              //  - I2C interface address
            /// <summary>
            /// User variable IDs run from 1000 to 1019. Their offset from this base is the byte
            /// written into the code.
            /// </summary>
            UserVars = 1000,            //  - individual user integer variables (V0, V1, ... V19)
            nUserVars = 20,             //    - 20 user variables
            Flags = 2000,               //  - flags (IO_0, IO_1, ...)
            IO_0 = 2000,
            IO_1 = 2001,
            IO_2 = 2002,
            IO_3 = 2003,
            IO_4 = 2004,
            IO_5 = 2005,
            IO_6 = 2006,
            IO_7 = 2007,
            S_QUEUE = 2008,             //    - queued program execution
            S_MOVE = 2009,              //    - programmed motion mode
            S_BUSY = 2010,              //    - program motion (MOVE, HOME, NMOVE, NHOME) has not been completed
            S_IND = 2011,               //    - trajectory generator has generated all setpoints
            S_HOME = 2012,              //    - homing completed
            S_INPOS = 2013,             //    - current position is in the pre-defined locality to the latest setpoint (TargetPosition)
            AfterTheLastFlag,
            /// <summary>
            /// The flag count comes from the enum. flagNames and FlagsTag must keep the same
            /// length, because GetVarList indexes both up to nFlags.
            /// </summary>
            nFlags = AfterTheLastFlag - IO_0
        }
        //  List of all system variables and flags (their names)
        public static string[] varNames =
			{   "POS",
				"VEL",
				"ACC",
				"DEC",
				"KDEC",
				"TPOS",
				"RPOS",
				"RVEL",
				"RACC",
				"FPOS",
				"FVEL",
				"FACC",
				"PE",
				"KP",
				"KV",
				"KI",
				"LI",
				"BQA1",
				"BQA2",
				"BQB0",
				"BQB1",
				"BQB2",
				"ENR",
				"MFREQ",
		        "SPRD",
                "DMODE",
				"MFREQ1",
				"PWMZERO",
				"PWMMIN",
				"PWMMAX",
				"AIN0",
				"AIN1",
				"AIN2",
				"AIN3",
				"AOUT0",
				"AOUT1",
				"AOUT2",
				"AOUT3",
				"TIME",
				"DOL",
				"DZMIN",
				"DZMAX",
				"ZFF",
				"FRP",
				"FRN",
				"DOUT",
				"SCO",
				"SLP",
				"SLN",
				"PEL",
				"TEL",
				"MTL",
				"POSI",
				"DOFFS",
                "PPW",
				"AIN4",
				"AIN5",
				"AIN6",
				"AIN7",
				"AIN8",
				"AIN9",
				"AIN10",
				"AIN11",
				"AIN12",
				"AIN13",
				"AIN14",
				"AIN15",
                "BQ2A1",
                "BQ2A2",
                "BQ2B0",
                "BQ2B1",
                "BQ2B2",
                "UHR"
			};
        //  List of variable tags
        static ushort[] VarsTag =
			{
			    VT_POS,                         //  POS
			    VT_FLASH,                       //  VEL
			    VT_FLASH,                       //  ACC
			    VT_FLASH,                       //  DEC
			    VT_FLASH,                       //  KDEC
		        VT_READONLY | VT_POS,           //  TPOS
		        VT_READONLY | VT_POS,           //  RPOS
		        VT_READONLY,                    //  RVEL
		        VT_READONLY,                    //  RACC
		        VT_READONLY | VT_POS | VT_SET,  //  FPOS
		        VT_READONLY,                    //  FVEL
		        VT_READONLY,                    //  FACC
		        VT_READONLY | VT_POS,           //  PE
			    VT_FLASH,                       //  KP
			    VT_FLASH,                       //  KV
			    VT_FLASH,                       //  KI
			    VT_FLASH,                       //  LI
			    VT_FLASH,                       //  BQA1
			    VT_FLASH,                       //  BQA2
			    VT_FLASH,                       //  BQB0
			    VT_FLASH,                       //  BQB1
			    VT_FLASH,                       //  BQB2
			    VT_FLASH,                       //  ENR
			    VT_READONLY,                    //  MFREQ
			    VT_READONLY,                    //  SPRD
                VT_READONLY,                    //  DMODE
			    VT_READONLY,                    //  MFREQ1
			    VT_READONLY,                    //  PWMZERO
			    VT_READONLY,                    //  PWMMIN
			    VT_READONLY,                    //  PWMMAX
			    VT_READONLY,                    //  AIN0
			    VT_READONLY,                    //  AIN1
			    VT_READONLY,                    //  AIN2
			    VT_READONLY,                    //  AIN3
                0,                              //  AOUT0
                0,                              //  AOUT1
                0,                              //  AOUT2
                0,                              //  AOUT3
                VT_READONLY | VT_SET,           //  TIME
			    VT_FLASH,                       //  DOL
			    VT_POS | VT_FLASH,              //  DZMIN
			    VT_POS | VT_FLASH,              //  DZMAX
			    VT_POS | VT_FLASH,              //  ZFF
			    VT_FLASH,                       //  FRP
			    VT_FLASH,                       //  FRN
			    VT_READONLY,                    //  DOUT
			    VT_READONLY,                    //  SCO
			    VT_POS | VT_FLASH,              //  SLP
			    VT_POS | VT_FLASH,              //  SLN
			    VT_POS | VT_FLASH,              //  PEL
			    VT_FLASH,                       //  TEL
			    VT_FLASH,                       //  MTL
			    VT_READONLY | VT_POS,           //  POSI
			    VT_FLASH,                       //  DOFFS
			    VT_FLASH,                       //  PPW
			    VT_READONLY,                    //  AIN4
			    VT_READONLY,                    //  AIN5
			    VT_READONLY,                    //  AIN6
			    VT_READONLY,                    //  AIN7
			    VT_READONLY,                    //  AIN8
			    VT_READONLY,                    //  AIN9
			    VT_READONLY,                    //  AIN10
			    VT_READONLY,                    //  AIN11
			    VT_READONLY,                    //  AIN12
			    VT_READONLY,                    //  AIN13
			    VT_READONLY,                    //  AIN14
			    VT_READONLY,                    //  AIN15
                VT_FLASH,                       //  BQ2A1
                VT_FLASH,                       //  BQ2A2
                VT_FLASH,                       //  BQ2B0
                VT_FLASH,                       //  BQ2B1
                VT_FLASH,                       //  BQ2B2
                VT_FLASH                        //  UHR
			};
        //  List of flag names
        public static string[] flagNames =
			{
				"IO_0",
				"IO_1",
				"IO_2",
				"IO_3",
				"IO_4",
				"IO_5",
				"IO_6",
				"IO_7",
				"S_QUEUE",
				"S_MOVE",
				"S_BUSY",
				"S_IND",
				"S_HOME",
				"S_INPOS"
			};
        //  List of flag tags (to make sure that we don't set read-only flags)
        static ushort[] FlagsTag =
			{
			    0,                  //  IO_0
			    0,                  //  IO_1
			    0,                  //  IO_2
			    0,                  //  IO_3
			    0,                  //  IO_4
			    0,                  //  IO_5
			    0,                  //  IO_6
			    0,                  //  IO_7
			    VT_READONLY,        //  S_QUEUE
			    VT_READONLY,        //  S_MOVE
			    VT_READONLY,        //  S_BUSY
			    VT_READONLY | VT_SET,   //  S_IND
			    0,                  //  S_HOME
			    VT_READONLY         //  S_INPOS
			};
        //  List of control words in the program text (lowest-case string values only; select commands using ToLower() if necessary)
        public static string[] ControlWords =
			{   "if",   //  - if <cond> - beginning of the branch
				"else", //  - else branch
				"end",  //  - end of IF, FOR or WHILE
				"for",  //  - for x = 0 to 10 step 1 - beginning of the FOR loop
				"to",   //  - only as a part of the FOR statement
				"step", //  - only as a part of the FOR statement
                "while",    //  - while <cond> - beginning of the While loop; end is "end"
                "set",  //  - set <var> = <expr> - assignment by SET command
            };
        //  List of base commands
        public static string[] Commands =
			{"moveto", 
            "move", 
            "home", 
            "delay", 
            "setposition", 
            "openloop", 
            "velocityloop",
            "nmove",
            "nhome", 
            "kill", 
            "enable",
            "disable",
            "config",
            "log",
            "pause",
            "ppi",
            "getvar",
            //  From here there is a list of pre-defined tags for standard functions that can be used in expressions
            "abs",          //  - absolute value
            "sqrt",         //  - square root
            "sin", "cos", "tan"
            };
        //  Standard command and function table (same order as Commands)
        public static ComDe[] ComTable =
            {
                new ComDe("moveto", 0, 1, 1),
                new ComDe("move", 1, 1, 1),
                new ComDe("home", 2, 4, 1),
                new ComDe("delay", 3, 1, 1),
                new ComDe("setposition", 4, 1, 1),
                new ComDe("openloop", 5, 1, 1),
                new ComDe("velocityloop", 6, 1, 1),
                new ComDe("nmove", 7, 1, 1),
                new ComDe("nhome", 8, 4, 1),
                new ComDe("kill", 9, 0, 0),
                new ComDe("enable", 10, 0, 0),
                new ComDe("disable", 11, 0, 0),
                new ComDe("config", 12, 8, 2),
                new ComDe("log", 13, 11, 1),
                new ComDe("pause", 14, 0, 0),
                new ComDe("ppi", 15, 3, 0),
                new ComDe("getvar", 16, 2, 1, true),
                new ComDe("abs", 17, 1, 1, true),
                new ComDe("sqrt", 18, 1, 1, true),
                new ComDe("sin", 19, 1, 1, true),
                new ComDe("cos", 19, 1, 1, true),
                new ComDe("tan", 19, 1, 1, true)
            };
        /// <summary>
        /// Code is swapped for a temporary list while a FOR step is compiled. Anything that holds
        /// this list across a FOR must read the field again.
        /// </summary>
        static List<byte> Code = new List<byte>();          //  - machine code being compiled
        static List<float> Const = new List<float>();       //  - constants
        static List<string> Labels = new List<string>();    //  - jump labels
        /// <summary>
        /// A label's index is the same in Labels and Jumps. Jumps becomes the label table in the
        /// image, with -1 left for labels that were never placed.
        /// </summary>
        static List<short> Jumps = new List<short>();       //  - jump addresses
        static int AutoLabel = 0;   //  - number of last auto-generated jump label
    }
}
