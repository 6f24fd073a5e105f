/*
 * Takes one entry produced by lexical analysis and returns a stricter verdict string for it.
 * Lexically invalid, empty and comment lines pass straight through; declarations are graded into a
 * precise error or success label, and assignments are split on '=' and rechecked. Unlike the
 * lexical stage, names must begin with a letter (or an underscore in declarations), so digit-first
 * names are caught here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utilities
{
    public class SyntaxAnalyzer : MonoBehaviour
    {
        private string[] tempSplittedString;
        /// <summary>
        /// Returns a specific label rather than a bool. Trace: "int 5;" fails the first pattern
        /// because the name starts with a digit, then matches the bare-integer pattern, giving
        /// ErrorNumberDeclared; "int &amp;x;" gives ErrorAddressDeclared; anything else, such as
        /// "int *(&amp;x);", falls to ErrorDirectValueDeclared.
        /// </summary>
        private string ReturnDeclarationSyntacticalResult(string str)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\s*[a-zA-Z_]{1}\w*\s*[;]{1}\s*$"))
            {
                return Constants.DeclarationCase;
            }
            if(System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\d*[.]{1}\d+\s*[;]{1}\s*$") || System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\d+[.]{1}\d*\s*[;]{1}\s*$") || System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\d+\s*[;]{1}\s*$"))
            {
                return Constants.ErrorNumberDeclared;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[&]+\w+\s*[;]{1}\s*$"))
            {
                return Constants.ErrorAddressDeclared;
            }
            return Constants.ErrorDirectValueDeclared;
        }

        private bool CheckIfSyntacticallyParseableStatementRHS(string str)
        {
            //statements RHS among 3 kinds: direct declaration of value, pointer (negative and positive), address

            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*[*]*\s*\w+\s*[;]{1}\s*$"))
            {
                return true;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*[&]+\w+\s*[;]{1}\s*$"))
            {
                return true;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*[*]+[(]{1}[&]+\w+\s*[)]{1}\s*[;]{1}\s*$"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the first two patterns can return true; every later check and the fall-through
        /// return false, so any other left side, including "_x" or "int *(&amp;x)", is rejected.
        /// </summary>
        private bool CheckIfSyntacticallyParseableStatementLHS(string str)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]*\s*[a-zA-Z]+\w*\s*$"))
            {
                return true;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*[*]+[(]{1}[&]+\w+\s*[)]{1}\s*$"))
            {
                return true;
            }

            //check false
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]*\s*\w*\s*$"))
            {
                return false;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]*\s*\d+\s*$"))
            {
                return false;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]*\d*[.]{1}\d+\s*[;]{1}\s*$") || System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]*\d+[.]{1}\d*\s*[;]{1}\s*$"))
            {
                return false;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[&]+\w+\s*$"))
            {
                return false;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]+[(]{1}[&]+\w+\s*[)]{1}\s*$"))
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// Expects the three strings of one lexical entry in order: validity flag, line text, case
        /// label.
        /// </summary>
        public string PerformSyntaxAnalysis(string IsValid, string ActualLine, string Classification)
        {
            // Checked first so an invalid line never reaches the splitting below.
            if(IsValid == Constants.LexicallyInvalid) return Constants.SyntacticallyInvalid;
            if(Classification == Constants.EmptyLineCase) return Constants.EmptyLineCase;
            if(Classification == Constants.CommentLineCase) return Constants.CommentLineCase;
            if(Classification == Constants.DeclarationCase)
            {
                return ReturnDeclarationSyntacticalResult(ActualLine);
            }
            //assignment case + declared assignment
            tempSplittedString = ActualLine.Split("=");
            if (CheckIfSyntacticallyParseableStatementLHS(tempSplittedString[0]) && CheckIfSyntacticallyParseableStatementRHS(tempSplittedString[1]))
            {
                // Same test as the lexical stage: the keyword int at the start of the left side
                // selects DeclaredAssignmentCase.
                return System.Text.RegularExpressions.Regex.IsMatch(tempSplittedString[0], @"^\s*(int)\b") ? Constants.DeclaredAssignmentCase : Constants.AssignmentCase;
            }
            else return Constants.InvalidLineCase;

        }
    }
}
