/*
 * Holds shared settings for the editor UI: cursor textures and hotspots, rich-text color and
 * highlight fragments, line classification codes and error markers. The cursor textures are set in
 * the inspector on an instance, and Start copies them into static fields. Static readers see null
 * textures until that instance's Start has run. Most other values are static or const and are read
 * by other classes. Methods, for example, checks analyzer results against the case and validity
 * codes below.
 */
using System;
using TMPro;
using UnityEngine;

namespace Utilities
{
    public class Constants : MonoBehaviour
    {
        // Other variables needed
        public const CursorMode DefaultCursorMode = CursorMode.Auto;

        // static cursors to use
        public static Texture2D NormalCursorTexture;
        public static Texture2D ClickCursorTexture;
        public static Texture2D CaretCursorTexture;
        public static Texture2D ClickedCursorTexture;

        /// <summary>
        /// Sentinel string that Methods.SelectFileAndGetText returns when the file dialog is
        /// cancelled, so callers can tell a cancel apart from a file's contents.
        /// </summary>
        public const string CancelledOperationIdentifier = "4sP7l9aK2hW8bX0nY3gR6vI1qU5fC2mT9jH4eD7oL8pZ5yN2xG1";

        // cursor textures assigned in the inspector
        public Texture2D NormalCursorTextureReference;
        public Texture2D ClickCursorTextureReference;
        public Texture2D ClickedCursorTextureReference;
        public Texture2D CaretCursorTextureReference;

        /// <summary>
        /// Copies each inspector reference into its static field; this is the only assignment shown
        /// for the four static textures.
        /// </summary>
        public void Start()
        {
            NormalCursorTexture = NormalCursorTextureReference;
            ClickCursorTexture = ClickCursorTextureReference;
            CaretCursorTexture = CaretCursorTextureReference;
            ClickedCursorTexture = ClickedCursorTextureReference;
        }

        /// <summary>
        /// Cursor hotspot offsets in texture pixels, one per cursor texture above; the click and
        /// clicked cursors share the same point.
        /// </summary>
        public static readonly Vector2 NormalCursorHotSpot = new Vector2(8.37f, 2.5f);
        public static readonly Vector2 ClickCursorHotSpot = new Vector2(10.58f, 2.5f);
        public static readonly Vector2 ClickedCursorHotSpot = new Vector2(10.58f, 2.5f);
        public static readonly Vector2 CaretCursorHotSpot = new Vector2(0f, 6.5f);

        public static int CodesAreaCharLimit = 17;

        // Colors used in nofication text
        public static string SystemBracketColor = "#f5e964";
        public static string ErrorNotificationColor = "#ff776e";
        public static string ErrorColor = "#ff5454";
        public static string CorrectColor = "#4cff42";

        public static string HighlightedButtonColor = "#d7ca75ff" ;

        public static string CodeTextNormalHighlightColor = "#d43417ad";

        public static string LineNumberNormalHighlightColor = "#600000ad";

        /// <summary>
        /// Part1 ends without a closing '&gt;' so a two-digit alpha can be put between the parts.
        /// The text inside is fully transparent (#ffffff00), so only the mark band shows, sized to
        /// three characters.
        /// </summary>
        public static string LineHighlightInvisibleMarkdownTextPart1 = "<mark=#000000";
        public static string LineHighlightInvisibleMarkdownTextPart2 = "><color=#ffffff00>123</color></mark>";

        /// <summary>
        /// Same split as the line highlight, but the transparent filler is eighteen characters
        /// wide, one more than CodesAreaCharLimit.
        /// </summary>
        public static string CodeHighlightInvisibleMarkdownTextPart1 = "<mark=#c0ad1e";
        public static string CodeHighlightInvisibleMarkdownTextPart2 = "><color=#ffffff00>123456789012345678</color></mark>";

        /// <summary>
        /// The line number goes between Part1 and Part2; the error form also opens and closes a red
        /// color tag around the whole message.
        /// </summary>
        public static string GoToLineWarningStringPart1 = "WARNING: Line ";
        public static string GoToLineWarningStringPart2 = " does not exist!";

        public static string GoToLineErrorStringPart1 = "<color=#ff0000>ERROR: Line ";
        public static string GoToLineErrorStringPart2 = " does not exist!</color>";


        // Used in command notification
        public static readonly Vector2 PosXAndWidth_ItemLessThan10 = new Vector2(-108.1598f, 86.201f);
        public static readonly Vector2 PosXAndWidth_ItemLessThan100 = new Vector2(-101.2651f, 99.9904f);
        public static readonly Vector2 PosXAndWidth_ItemLessThan1000 = new Vector2(-94.65764f, 113.2053f);

        /// <summary>
        /// Line classification codes; Methods accepts a syntax result only if it equals one of
        /// these, except InvalidLineCase.
        /// </summary>
        public static String DeclarationCase = "DECL";
        public static String AssignmentCase = "ASSI";
        public static String DeclaredAssignmentCase = "BOTH";
        public static String CommentLineCase = "CMNT";
        public static String EmptyLineCase = "NONE";
        public static String InvalidLineCase = "ERR";

        /// <summary>
        /// Lexical and syntactic validity use the same "t"/"f" strings; Methods compares the first
        /// element of each lexer item against LexicallyInvalid.
        /// </summary>
        public static String LexicallyValid = "t";
        public static String LexicallyInvalid = "f";
        public static String SyntacticallyValid = "t";
        public static String SyntacticallyInvalid = "f";

        public static String ErrorAddressDeclared = "I_&V?";
        public static String ErrorDirectValueDeclared = "I_DV?";
        public static String ErrorNumberDeclared = "I_NV?";

        public static float DialogFadingRate = 0.03f;
    }
}
