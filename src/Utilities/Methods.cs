/*
 * Supplies shared editor helpers: counting lines, finding the caret's line, tracking a stepped
 * highlight line and a rich-text highlighted line, and stepping two-digit hex opacities. It also
 * toggles the play/pause/stop darkeners, opens a .cpf file, and runs lexical then syntax analysis
 * over code. Start must run first, because it finds the input fields, button darkener images and
 * analyzer components that most methods use. Several methods share the scratch fields temp,
 * tempInt, tempString, tempLineCount and tempCharCount, so their values only hold during a single
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using SFB;
using System.IO;
using Utilities;
using UnityEngine.UI;

namespace Utilities {
    public class Methods : MonoBehaviour {

        private int temp, tempCharCount, tempLineCount;
        private string tempString;

        /// <summary>
        /// The same list instance goes into every failure tuple from
        /// PerformLexemeAndSyntaxAnalysis, so a caller that adds to it changes what later failures
        /// return.
        /// </summary>
        readonly private List<string> emptyListString = new List<string>();

        private string syntacticalAnalysisResult;

        private TMP_InputField LineNumberInputField,
                               CodeAreaInputField,
                               HighlightedLineNumberInputField,
                               HighlightedCodeAreaInputField,
                               GoToLineInputField;

        private bool isFromNotificationHighlight = false;
        private bool notificationClickSwitch = false;

        /// <summary>
        /// Opacity steps used by the hex increment and decrement methods: 8 per normal step, 3 per
        /// slow step.
        /// </summary>
        private const int IncrementDecrementValue = 8;
        private const int SlowIncrementDecrementValue = 3;

        public void SetIsFromNotificationHighlight(bool value) {
            this.isFromNotificationHighlight = value;
            
        }
        public bool GetIsFromNotificationHighlight() {
            return this.isFromNotificationHighlight;
        }

        public void SetNotificationClickSwitch(bool value) {
            this.notificationClickSwitch = value;
        }
        public bool GetNotificationClickSwitch() {
            return this.notificationClickSwitch;
        }

        /// <summary>
        /// Each tag must exist on an object in the scene with the named component. The analyzers
        /// must sit on this same GameObject, or their fields stay null and
        /// PerformLexemeAndSyntaxAnalysis fails.
        /// </summary>
        void Start() {
            LineNumberInputField = GameObject.FindGameObjectWithTag("Newline InputField").GetComponent<TMP_InputField>();

            CodeAreaInputField = GameObject.FindGameObjectWithTag("Code InputField").GetComponent<TMP_InputField>();

            HighlightedLineNumberInputField = GameObject.FindGameObjectWithTag("Newline Highlighted InputField").GetComponent<TMP_InputField>();

            HighlightedCodeAreaInputField = GameObject.FindGameObjectWithTag("Code Highlighted InputField").GetComponent<TMP_InputField>();

            GoToLineInputField = GameObject.FindGameObjectWithTag("Go To Line InputField").GetComponent<TMP_InputField>();

            this.LexemeAnalyzer = this.gameObject.GetComponent<LexemeAnalyzer>();

            this.SyntaxAnalyzer = this.gameObject.GetComponent<SyntaxAnalyzer>();

            this.PlayDarkenerImage = GameObject.FindGameObjectWithTag("Play Button").transform.Find("Button Darkener").gameObject.GetComponent<Image>();
            this.PauseDarkenerImage = GameObject.FindGameObjectWithTag("Pause Button").transform.Find("Button Darkener").gameObject.GetComponent<Image>();
            this.StopDarkenerImage = GameObject.FindGameObjectWithTag("Stop Button").transform.Find("Button Darkener").gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// Counts lines from the line-number field, not the code field, so it relies on the two
        /// staying in step.
        /// </summary>
        public int GetCurrentLineCount() {
            return GetNewlineCount(LineNumberInputField.text);
        }

        // Custom Methods
        public int GetNewlineCount(string str) {
            temp = 0;
            foreach (char i in str) {
                if (i == '\n') {
                    temp = temp + 1;
                }
            }
            return temp + 1;
        }

        /// <summary>
        /// Offers only .cpf files with single selection, and returns "" when the dialog is
        /// cancelled or returns no path.
        /// </summary>
        public string OpenFileDialogHelper() {
            
            var extensions = new[] {
                new ExtensionFilter("c-pointer files", "cpf"),
            };

            var paths = StandaloneFileBrowser.OpenFilePanel("Open File", "", extensions, false);
            if (paths == null || paths.Length == 0) {
                return "";
            } else {
                return paths[0];
            }
        }

        /// <summary>
        /// Walks the code text and counts each newline that lies before the caret. It stops at the
        /// first newline at or after the caret, which makes element 0 the caret's 1-based line.
        /// Element 1 counts every character of that line up to its closing newline or the end of
        /// text, not only those before the caret. For "ab\ncd" with caret 3, the result is [2, 2].
        /// </summary>
        public int[] GetCaretPositionedLineNumberAsArray() {
            this.tempLineCount = this.tempCharCount = 0;
            this.tempString = CodeAreaInputField.text;
            int[] returnArray = new int[2];

            for (int i = 0; i < (this.tempString).Length; i++) {
                if ((this.tempString)[i] == '\n') {
                    if (CodeAreaInputField.caretPosition > i) {
                        this.tempCharCount = 0;
                        this.tempLineCount++;
                    } else {
                        break;
                    }
                } else {
                    this.tempCharCount++;
                }
            }
            returnArray[0] = (this.tempLineCount+1);
            returnArray[1] = this.tempCharCount;
            return returnArray;
        }

        /// <summary>
        /// Same walk as GetCaretPositionedLineNumberAsArray, but returns only the 1-based line.
        /// </summary>
        public int GetCurrentCaretLinePosition() {
            this.tempLineCount = this.tempCharCount = 0;
            this.tempString = CodeAreaInputField.text;
            for (int i = 0; i < (this.tempString).Length; i++) {
                if ((this.tempString)[i] == '\n') {
                    if (CodeAreaInputField.caretPosition > i) {
                        this.tempCharCount = 0;
                        this.tempLineCount++;
                    } else {
                        break;
                    }
                } else {
                    this.tempCharCount++;
                }
            }
            return (this.tempLineCount + 1);
        }

        private int CurrentLineNumber = 1;

        public int GetCurrentLinearlyHighlightedLineNumber() {
            return this.CurrentLineNumber;
        }

        /// <summary>
        /// Out-of-range values, such as 0 or more than the line-number field's count, leave the
        /// current line unchanged.
        /// </summary>
        public void SetCurrentLinearlyHighlightedNumber(int line) {
            this.CurrentLineNumber = ((line <= GetCurrentLineCount()) && (line >= 1)) ? line : this.CurrentLineNumber;
        }

        bool line1Marked = false;

        /// <summary>
        /// Wraps the line numbered CharacterHighlightedLineNumber in a mark tag of the given color
        /// and copies every other character as is. For target 2 and "a\nb\nc", the result is
        /// "a\n&lt;mark=c&gt;b&lt;/mark&gt;\nc" for color c. If the target is the last line, no
        /// closing tag is added. A target of 0, or an empty string, returns the input unmarked.
        /// </summary>
        public string GenerateHighlightedBasedOnSetLineNumber(string str, string color) {
            this.ret_string = "";
            this.lineNumberCounter = 1;
            this.line1Marked = false;
            foreach (char i in str) {
                if ((lineNumberCounter == CharacterHighlightedLineNumber) && (CharacterHighlightedLineNumber == 1)) {
                    if (this.line1Marked == false) {
                        this.line1Marked = true;
                        ret_string = ret_string + "<mark=" + color + ">";
                    }
                }
                if (i == '\n') {
                    this.lineNumberCounter = this.lineNumberCounter + 1;
                    if (this.lineNumberCounter == (this.CharacterHighlightedLineNumber + 1)) {
                        ret_string = ret_string + "</mark>" + "\n";
                    } else if (this.lineNumberCounter == (this.CharacterHighlightedLineNumber)) {
                        ret_string = ret_string + "\n" + "<mark=" + color + ">";
                    } else {
                        ret_string = ret_string + i;
                    }
                } else {
                    ret_string = ret_string + i;
                }
            }
            return ret_string;
        }

        /// <summary>
        /// Zero means no line is rich-text highlighted; lines start at 1.
        /// </summary>
        public int CharacterHighlightedLineNumber = 0;

        public void SetCharHighlightedLineNumber(int line) {
            this.CharacterHighlightedLineNumber = line;
        }

        public void HighlightPrevious() {
            if ((this.CurrentLineNumber - 1) > 0) {
                this.CurrentLineNumber--;
            }
        }

        public void HighlightNext() {
            if ((this.CurrentLineNumber + 1) <= GetNewlineCount(LineNumberInputField.text)) {
                this.CurrentLineNumber++;
            }
        }
        private string MaxHexValue = "ad"; // = 173
        private int MinOpacity = 0;
        private int MaxOpacity = Convert.ToInt32("ad", 16);

        // decrement hex value
        public string DecrementHexadecimalValue(string StringedOpacity) {
            // Parses a hex string; text that is not hex makes Convert.ToInt32 throw. Results at or
            // below 0 clamp to "00", so "ad" (173) gives "a5" and "05" gives "00".
            this.tempInt = Convert.ToInt32(StringedOpacity, 16);
            return (((this.tempInt - IncrementDecrementValue) <= this.MinOpacity) ? "00" : (this.tempInt - IncrementDecrementValue).ToString("x2"));
        }

        // decrement hex value slowly
        public string DecrementHexadecimalValueSlowly(string StringedOpacity) {
            // Same clamp with a step of 3, so "06" gives "03" and "03" gives "00".
            this.tempInt = Convert.ToInt32(StringedOpacity, 16);
            return (((this.tempInt - SlowIncrementDecrementValue) <= this.MinOpacity) ? "00" : (this.tempInt - SlowIncrementDecrementValue).ToString("x2"));
        }

        // increment hex value
        public string IncrementHexadecimalValue(string StringedOpacity) {
            // Results at or above 173 clamp to "ad", so "a8" (168) plus 8 gives "ad" and "10"
            // gives "18".
            this.tempInt = Convert.ToInt32(StringedOpacity, 16);
            return (((this.tempInt + IncrementDecrementValue) >= this.MaxOpacity) ? MaxHexValue : (this.tempInt + IncrementDecrementValue).ToString("x2"));
        }

        // increment hex value slowly
        public string IncrementHexadecimalValueSlowly(string StringedOpacity) {
            // Same clamp with a step of 3, so "aa" gives "ad" and "10" gives "13".
            this.tempInt = Convert.ToInt32(StringedOpacity, 16);
            return (((this.tempInt + SlowIncrementDecrementValue) >= this.MaxOpacity) ? MaxHexValue : (this.tempInt + SlowIncrementDecrementValue).ToString("x2"));
        }

        private string ExecutedButton = "";

        public void SetExecutedButton(string Button) {
            this.ExecutedButton = Button;
        }

        public string GetExecutedButton() {
            return this.ExecutedButton;
        }

        /// <summary>
        /// Clears the rich-text highlight and overwrites both highlighted fields with the plain
        /// texts, which removes any mark tags that were put in them.
        /// </summary>
        public void ResetCharHighlightedLineNumber() {
            this.CharacterHighlightedLineNumber = 0;
            HighlightedLineNumberInputField.text = LineNumberInputField.text;
            HighlightedCodeAreaInputField.text = CodeAreaInputField.text;
        }

        /// <summary>
        /// Unlike SetCurrentLinearlyHighlightedNumber, this sets the line with no range check.
        /// </summary>
        public void LinearlyHighlightLine(int line) {
            this.CurrentLineNumber = line;
        }

        public void ResetLinearlyHighlightLine() {
            this.CurrentLineNumber = 0;
        }

        public int GetLinearlyHighlightedLineNumber() {
            return this.CurrentLineNumber;
        }

        public int GetCharacterHighlightedLineNumber() {
            return this.CharacterHighlightedLineNumber;
        }

        /// <summary>
        /// Returns the sentinel on cancel. File.ReadAllText can still throw if the chosen file
        /// cannot be read.
        /// </summary>
        public string SelectFileAndGetText() {
            string selectedFile = OpenFileDialogHelper();
            if (string.IsNullOrEmpty(selectedFile)) {
                return Constants.CancelledOperationIdentifier;
            } else {
                return File.ReadAllText(selectedFile);
            }
        }


        public bool GetIsNotificationTextClickable() {
            return this.isNotificationTextClickable;
        }
        

        public void SetIsNotificationTextClickable(bool value) {
            this.isNotificationTextClickable = value;
        }

        private bool isNotificationTextClickable = false;
        
        /// <summary>
        /// Syntax results accepted as valid; any other string stops the analysis loop as a syntax
        /// failure.
        /// </summary>
        string[] validSyntaxTypes = {Constants.AssignmentCase,
                            Constants.SyntacticallyValid,
                            Constants.DeclarationCase,
                            Constants.DeclaredAssignmentCase,
                            Constants.EmptyLineCase,
                            Constants.CommentLineCase};

        private List<string[]> getInputLexemeVerificationList(string str) {
            return this.LexemeAnalyzer.PerformLexicalAnalysis(str);
        }

        /// <summary>
        /// Passes the lexer item's three elements in order to the syntax analyzer.
        /// </summary>
        private string ProcessSyntacticalAnalyzerOnString(string [] StrInfo) {
            return this.SyntaxAnalyzer.PerformSyntaxAnalysis(StrInfo[0], StrInfo[1], StrInfo[2]);
        }

        // Reset go to line text
        public void ResetGoToLineInputText() {
            GoToLineInputField.text = "";
        }

            LexemeAnalyzer LexemeAnalyzer;

            SyntaxAnalyzer SyntaxAnalyzer;

            Image PlayDarkenerImage;

            Image PauseDarkenerImage;

            Image StopDarkenerImage;

            /// <summary>
            /// Both colors default to transparent black, so they compare equal until
            /// SetActivePPSButton first sets them.
            /// </summary>
            Color normalColor;

            Color highlightedColor;

            List<string> CodesPerLine;

            List<string> CodeTypesPerLine;
            
            int tempInt;

            int lineNumberCounter;
            
            string ret_string;


        /// <summary>
        /// Sets the colors on first use: clear for normal and half-opaque black for highlighted. It
        /// then darkens only the button whose name matches exactly; any other name leaves all three
        /// clear.
        /// </summary>
        public void SetActivePPSButton(string gameObjectName) {
            
            if (this.highlightedColor == this.normalColor) {
                this.normalColor = new Color(0f, 0f, 0f, 0f);
                this.highlightedColor = new Color(0f, 0f, 0f, 0.5f);
            }
            this.PauseDarkenerImage.color = gameObjectName == "Pause Button" ? this.highlightedColor : this.normalColor ;
            this.StopDarkenerImage.color  = gameObjectName == "Stop Button"  ? this.highlightedColor : this.normalColor ;
            this.PlayDarkenerImage.color  = gameObjectName == "Play Button"  ? this.highlightedColor : this.normalColor ;
        }

        /// <summary>
        /// Called before any SetActivePPSButton, this applies the default transparent black.
        /// </summary>
        public void ResetActivePPSButtons() {
            this.PauseDarkenerImage.color = this.normalColor;
            this.StopDarkenerImage.color = this.normalColor;
            this.PlayDarkenerImage.color = this.normalColor;
        }
        
        public Color ChangeColorOpacity(Color color, float newOpacity) {
            return new Color(color.r, color.g, color.b, newOpacity);
        }

        /// <summary>
        /// Each lexer item holds a validity flag, the code text and a case string. The tuple holds
        /// the lexical pass, the syntax pass, codes per line, syntax types per line, the failing
        /// case or syntax result, the failing item's 1-based index and its code. Success gives the
        /// filled lists with "", -1, "". Failure gives the shared empty list for both lists instead
        /// of the partial ones. An empty lexer result counts as success with empty lists.
        /// </summary>
        public Tuple<bool, bool, List<string>, List<string>, string, int, string> PerformLexemeAndSyntaxAnalysis(string str) {

            this.tempInt = 0;

            this.CodesPerLine = new List<string>();

            this.CodeTypesPerLine = new List<string>();

            List<string[]> LexemeVerificationList = this.getInputLexemeVerificationList(str);

            foreach(string[] arrayList in LexemeVerificationList) {
                // Counts items from 1, so the failing item's index matches its position in the
                // lexer output.
                ++this.tempInt;
                this.CodesPerLine.Add(arrayList[1]);
                if (arrayList[0] == Constants.LexicallyInvalid) {
                    print("ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ERROR FOUND! ");
                    print("Error on item description:\n" + (arrayList[0][0] == 't').ToString() + "\t|\t" + arrayList[1] + "\tCase: " + arrayList[2]);

                    // Reports the lexer's own case string, with no syntax check done for this
                    // item.
                    return Tuple.Create(false, false, this.emptyListString, this.emptyListString, arrayList[2], tempInt, arrayList[1]);

                }
                
                this.syntacticalAnalysisResult = this.ProcessSyntacticalAnalyzerOnString(arrayList);

                this.CodeTypesPerLine.Add(syntacticalAnalysisResult);

                if (validSyntaxTypes.Contains(this.syntacticalAnalysisResult) == false) {
                    // If the second of three items yields "ERR", the result is (true, false,
                    // empty, empty, "ERR", 2, second code).
                    return Tuple.Create(true, false, this.emptyListString, this.emptyListString, this.syntacticalAnalysisResult, tempInt, arrayList[1]);
                }
            }

            return Tuple.Create(true, true, this.CodesPerLine, this.CodeTypesPerLine, "", -1, "");
        }
    }
}
