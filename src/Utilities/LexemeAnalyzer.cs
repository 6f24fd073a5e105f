/*
 * Splits the player's code on newline characters and tags every line with a three-element string
 * array: a lexical validity flag, the line text itself, and a case label (empty, comment,
 * declaration, assignment, declared assignment or invalid). Lines are tested in a fixed order, and
 * a line with one '=' is split so each side is checked by its own helper. The returned list keeps
 * the input's line order, one entry per line, and its entries match the three parameters of
 * SyntaxAnalyzer.PerformSyntaxAnalysis.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utilities
{
    public class LexemeAnalyzer : MonoBehaviour
    {
        /// <summary>
        /// Rebuilt on every PerformLexicalAnalysis call, so each call returns a new list rather
        /// than appending to the last one.
        /// </summary>
        private List<string[]> ret_list;
        private string[] splittedString;
        private string[] tempSplittedString;

        /// <summary>
        /// Lenient declaration check: any word character may start the name, so numeric forms such
        /// as "int 4;" pass, and "int 3.5;" passes through the decimal patterns, leaving the syntax
        /// stage to grade them. The patterns cover a plain or starred name, a decimal number, an
        /// &amp;-prefixed name and a starred "(&amp;name)".
        /// </summary>
        private bool CheckIfParseableDeclaration(string str)
        {
            //declaration among 4 kinds: direct declaration of value, pointer (negative and positive), address

            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\s*\w+\s*[;]{1}\s*$"))
            { 
                return true;
            }
            // Either side of the dot may be empty but not both: ".5" matches the first pattern,
            // "5." the second.
            if(System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\d*[.]{1}\d+\s*[;]{1}\s*$") || System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]*\d+[.]{1}\d*\s*[;]{1}\s*$"))
            {
                return true; 
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[&]+\w+\s*[;]{1}\s*$"))
            {
                return true;
            }
            if(System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)\s*[*]+[(]{1}[&]+\w+\s*[)]{1}\s*[;]{1}\s*$"))
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Checks the text after '=', semicolon included, e.g. " &amp;x;" or " *(&amp;x);".
        /// </summary>
        private bool CheckIfParseableStatementRHS(string str)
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
        /// Checks the text before '=', which has no semicolon and may start with an optional "int",
        /// e.g. "int *p ".
        /// </summary>
        private bool CheckIfParseableStatementLHS(string str)
        {
            //statements LHS among 3 kinds: direct declaration of value, pointer (negative and positive), address

            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]*\s*\w+\s*$"))
            {
                return true;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[&]+\w+\s*$"))
            {
                return true;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^\s*(int)?\s*[*]+[(]{1}[&]+\w+\s*[)]{1}\s*$"))
            {
                return true;
            }
            return false;
        }
        public List<string[]> PerformLexicalAnalysis(string str)
        {
            ret_list = new List<string[]>();
            // Split on '\n' only, so n newlines give n+1 entries.
            splittedString = str.Split('\n');
            foreach (string splitted in splittedString)
            {
                // Only a truly empty string counts here; a line of spaces goes on to the later
                // tests.
                if (splitted.Length == 0)
                {
                    ret_list.Add(new string[] { Constants.LexicallyValid, splitted, Constants.EmptyLineCase });
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(splitted, @"^\s*[/]{2}.*$"))
                {
                    ret_list.Add(new string[] { Constants.LexicallyValid, splitted, Constants.CommentLineCase });


                }
                else if (!splitted.Contains("="))
                {
                    if (CheckIfParseableDeclaration(splitted)) ret_list.Add(new string[] { Constants.LexicallyValid, splitted, Constants.DeclarationCase });
                    else ret_list.Add(new string[] { Constants.LexicallyInvalid, splitted, Constants.InvalidLineCase });
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(splitted, @"^.*[=]{1}.*[=]{1}.*$"))
                {
                    ret_list.Add(new string[] { Constants.LexicallyInvalid, splitted, Constants.InvalidLineCase });
                }
                else
                {
                    tempSplittedString = splitted.Split("=");
                    // Trace: "int *p = &x;" splits into "int *p " and " &x;"; the first LHS
                    // pattern and the second RHS pattern match, and the left part starts with the
                    // keyword int, so it is tagged DeclaredAssignmentCase.
                    if (CheckIfParseableStatementLHS(tempSplittedString[0]) && CheckIfParseableStatementRHS(tempSplittedString[1]))
                    {
                        ret_list.Add(new string[] { Constants.LexicallyValid, splitted, System.Text.RegularExpressions.Regex.IsMatch(tempSplittedString[0], @"^\s*(int)\b") ? Constants.DeclaredAssignmentCase : Constants.AssignmentCase });
                    }
                    else ret_list.Add(new string[] { Constants.LexicallyInvalid, splitted, Constants.InvalidLineCase });
                }
            }
            return ret_list;
        }
    }
}
