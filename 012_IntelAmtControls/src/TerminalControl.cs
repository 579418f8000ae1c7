/*
 * Emulates an 80 by 25 text terminal whose characters and foreground and background palette
 * indices are kept in three parallel flat arrays, indexed as x + 80 * y. WriteChar decodes each
 * incoming character, either assembling UTF-8 sequences or mapping high-bit characters through a
 * lookup table, then writes it at the cursor or applies backspace, line feed with scrolling, or
 * carriage return. ProcessEscapeCode applies already-parsed escape commands: cursor moves, line
 * erases, color attributes and line-wrap switching. Writes and most escape commands only set
 * displayChanges, so a caller must call InvalidateTerminal to get a repaint. OnPaint draws the
 * arrays using the 16-brush palette built on Load, and setting Font recomputes the cell size and
 * resizes the control to exactly 80 by 25 cells.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using ManageabilityStack;

namespace IntelAmtControls
{
    public class TerminalControl : UserControl
    {
        public override Font Font
        {
            get
            {
                return TermFont;
            }
            set
            {
                TermFont = value;
                // Passing null is enough because the override below ignores its argument and only
                // re-measures the font, resizes the control and repaints.
                this.OnFontChanged(null);
            }
        }
        private int fontx=0;
        /// <summary>
        /// Cell width in pixels, which OnFontChanged sets to half the measured width of "M". It
        /// stays 0 until a font is assigned.
        /// </summary>
        public int TermFontWidth { get { return fontx; } }
        private int fonty = 0;
        public int TermFontHeight { get { return fonty; } }
        public int TermCursorX { get { return termx; } }
        public int TermCursorY { get { return termy; } }

        /// <summary>
        /// A zero character marks an empty cell. OnPaint draws only characters above 32 (space),
        /// plus the cursor cell.
        /// </summary>
        public char[] screen = new char[80 * 25];
        byte[] screenFColor = new byte[80 * 25];
        byte[] screenBColor = new byte[80 * 25];
        /// <summary>
        /// Current attributes that each newly written or erased cell takes. Reverse video is
        /// applied at write time by swapping the foreground and background indices stored in the
        /// cell, not at paint time.
        /// </summary>
        bool currentReverse = false;
        byte currentBColor = 0;
        byte currentFColor = 7;
        /// <summary>
        /// When false, a character written in column 79 returns the cursor to column 0 of the same
        /// row, so the row is overwritten.
        /// </summary>
        bool lineWrap = true;
        int termx = 0;
        int termy = 0;
        /// <summary>
        /// Marks that the arrays changed since the last repaint request. InvalidateTerminal reads
        /// it and clears it.
        /// </summary>
        bool displayChanges = false;

        /// <summary>
        /// Palette of 16 brushes filled by Setup: indices 0-7 are the normal colors and 8-15 their
        /// bright versions. Cell color bytes index into this array.
        /// </summary>
        SolidBrush[] colors = new SolidBrush[16];
        Font TermFont = new Font("Courier New", 13);

        private System.ComponentModel.IContainer components = null;

        public TerminalControl()
        {
            InitializeComponent();
        }

        private void TerminalControl_Load(object sender, EventArgs e)
        {
            Setup();
        }

        /// <summary>
        /// Runs from the Load handler, so the palette and the cleared screen exist only after the
        /// control has been loaded.
        /// </summary>
        private void Setup()
        {
            // Set the color mappings
            colors[0] = new SolidBrush(Color.FromArgb(0, 0, 0));
            colors[1] = new SolidBrush(Color.FromArgb(187, 0, 0));
            colors[2] = new SolidBrush(Color.FromArgb(0, 187, 0));
            colors[3] = new SolidBrush(Color.FromArgb(187, 187, 0));
            colors[4] = new SolidBrush(Color.FromArgb(0, 0, 187));
            colors[5] = new SolidBrush(Color.FromArgb(187, 0, 187));
            colors[6] = new SolidBrush(Color.FromArgb(0, 187, 187));
            colors[7] = new SolidBrush(Color.FromArgb(187, 187, 187));
            colors[8] = new SolidBrush(Color.FromArgb(85, 85, 85));
            colors[9] = new SolidBrush(Color.FromArgb(255, 85, 85));
            colors[10] = new SolidBrush(Color.FromArgb(85, 255, 85));
            colors[11] = new SolidBrush(Color.FromArgb(255, 255, 85));
            colors[12] = new SolidBrush(Color.FromArgb(85, 85, 255));
            colors[13] = new SolidBrush(Color.FromArgb(255, 85, 255));
            colors[14] = new SolidBrush(Color.FromArgb(85, 255, 255));
            colors[15] = new SolidBrush(Color.FromArgb(255, 255, 255));
            ClearScreen();
        }

        public void ClearScreen()
        {
            Array.Clear(screen, 0, 80*25);
            // Fills row 0 with the current colors, then copies row 0 over every row. The copy for
            // i = 0 copies row 0 onto itself, and later rows read only from row 0.
            for (int i = 0; i < 80; i++)
            {
                screenFColor[i] = currentFColor;
                screenBColor[i] = currentBColor;
            }
            for (int i = 0; i < 25; i++)
            {
                Array.Copy(screenFColor, 0, screenFColor, (i * 80), 80);
                Array.Copy(screenBColor, 0, screenBColor, (i * 80), 80);
            }
            termx = 0;
            termy = 0;
            Invalidate();
            // Cleared after the call to Invalidate because a repaint has already been requested,
            // so InvalidateTerminal won't request another one.
            displayChanges = false;
        }

        /// <summary>
        /// Unlike ClearScreen, this also returns the attributes to reverse off, foreground 7 and
        /// background 0 before clearing, so the blank screen uses the default colors.
        /// </summary>
        public void ResetScreen()
        {
            currentReverse = false;
            currentBColor = 0;
            currentFColor = 7;
            ClearScreen();
        }

        public void ProcessEscapeCode(SerialHighDriver.EscCode code, int[] args)
        {
            switch (code)
            {
                case SerialHighDriver.EscCode.ResetDevice:
                    // Reset the terminal
                    ResetScreen();
                    break;

                case SerialHighDriver.EscCode.ClearScreen:
                    // Clear the terminal
                    ClearScreen();
                    break;

                case SerialHighDriver.EscCode.MoveCursor:
                    // Move the cursor to a position
                    if (args.Length == 2)
                    {
                        // Arguments are a 1-based row and then column, clamped to the screen. For
                        // example {0, 100} becomes row 0, column 79. Values below 1 are written
                        // back into the caller's array.
                        if (args[0] < 1) { args[0] = 1; }
                        if (args[1] < 1) { args[1] = 1; }
                        termy = Math.Min(args[0] - 1, 24);
                        termx = Math.Min(args[1] - 1, 79);
                        displayChanges = true;
                    }
                    break;

                case SerialHighDriver.EscCode.EraseLine:
                    // Erase part of the screen
                    if ((args.Length == 0) || ((args.Length == 1) && (args[0] == 0)))
                    {
                        // Erase rest of the line
                        if ((args.Length == 0) || (args[0] == 0))
                        {
                            if (currentReverse == false)
                            {
                                for (int i = termx; i < 80; i++)
                                {
                                    int p = i + (termy * 80);
                                    screen[p] = (char)0;
                                    screenFColor[p] = currentFColor;
                                    screenBColor[p] = currentBColor;
                                }
                            }
                            else
                            {
                                // In reverse video the cleared cells store swapped colors, so
                                // erased space matches the colors of reversed text.
                                for (int i = termx; i < 80; i++)
                                {
                                    int p = i + (termy * 80);
                                    screen[p] = (char)0;
                                    screenFColor[p] = currentBColor;
                                    screenBColor[p] = currentFColor;
                                }
                            }
                            displayChanges = true;
                        }
                    }
                    else if (args.Length == 1)
                    {
                        if (args[0] == 1)
                        {
                            // Erase start of the line
                            if (currentReverse == false)
                            {
                                for (int i = 0; i < termx; i++)
                                {
                                    int p = i + (termy * 80);
                                    screen[p] = (char)0;
                                    screenFColor[p] = currentFColor;
                                    screenBColor[p] = currentBColor;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < termx; i++)
                                {
                                    int p = i + (termy * 80);
                                    screen[p] = (char)0;
                                    screenFColor[p] = currentBColor;
                                    screenBColor[p] = currentFColor;
                                }
                            }
                            displayChanges = true;
                        }
                        else if (args[0] == 2)
                        {
                            // Erase line
                            if (currentReverse == false)
                            {
                                for (int i = 0; i < 80; i++)
                                {
                                    int p = i + (termy * 80);
                                    screen[p] = (char)0;
                                    screenFColor[p] = currentFColor;
                                    screenBColor[p] = currentBColor;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < 80; i++)
                                {
                                    int p = i + (termy * 80);
                                    screen[p] = (char)0;
                                    screenFColor[p] = currentBColor;
                                    screenBColor[p] = currentFColor;
                                }
                            }
                            displayChanges = true;
                        }
                    }
                    break;
                case SerialHighDriver.EscCode.ScreenAttribs:
                    // Set attributes
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (args[i] == 0)
                        {
                            // Clear colors
                            currentBColor = 0;
                            currentFColor = 7;
                            currentReverse = false;
                        }
                        else if (args[i] == 1)
                        {
                            // Bright color
                            if (currentFColor < 8) { currentFColor += 8; }
                        }
                        else if ((args[i] == 2) || (args[i] == 22))
                        {
                            // Normal color
                            if (currentFColor >= 8) { currentFColor -= 8; }
                        }
                        else if (args[i] == 7)
                        {
                            // Reverse video
                            currentReverse = true;
                        }
                        else if (args[i] == 27)
                        {
                            // Normal video
                            currentReverse = false;
                        }
                        else if ((args[i] >= 30) && (args[i] <= 39))
                        {
                            // Text color
                            bool bright = (currentFColor >= 8);
                            // Codes 30-39 map to indices 0-9, and brightness is kept. For example,
                            // with foreground 9 (bright red), code 34 gives 4, and because the old
                            // color was bright it becomes 12.
                            currentFColor = (byte)(args[i] - 30);
                            if ((bright == true) && (currentFColor < 8)) { currentFColor += 8; }
                        }
                        else if ((args[i] >= 40) && (args[i] <= 49))
                        {
                            // Background color
                            currentBColor = (byte)(args[i] - 40);
                        }
                        else if ((args[i] >= 90) && (args[i] <= 97))
                        {
                            // Text color
                            currentFColor = (byte)(args[i] - 82);
                        }
                        else if ((args[i] >= 100) && (args[i] <= 107))
                        {
                            // Background color
                            currentBColor = (byte)(args[i] - 92);
                        }
                    }
                    break;
                case SerialHighDriver.EscCode.EnableLineWrap:
                    lineWrap = true;
                    break;
                case SerialHighDriver.EscCode.DisableLineWrap:
                    lineWrap = false;
                    break;
                default:
                    break;
            }
        }

        protected override void WndProc(ref Message messg)
        {
            // Message 20 is the Windows erase-background message. Changing it to 0 before the base
            // handler runs stops the background from being erased, because OnPaint fills every
            // cell itself.
            if (messg.Msg == 20) messg.Msg = 0; // Remove paint background message
            base.WndProc(ref messg);
        }

        /// <summary>
        /// Call this after a batch of WriteChar or ProcessEscapeCode calls. It repaints only if
        /// something changed, and then clears the flag.
        /// </summary>
        public void InvalidateTerminal()
        {
            if (displayChanges == true) { Invalidate(); displayChanges = false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Set format of string.
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;

            int spaceVertical = 0;
            int spaceHorizontal = 0;

            Rectangle rect3, rect4;
            rect4 = new Rectangle(spaceHorizontal, spaceVertical, fontx, fonty);
            for (int screenY = 0; screenY < 25; screenY++)
            {
                // xp counts how many cells of the current background run remain. When it reaches
                // 0, the run starting at this column is measured and filled with one rectangle.
                int xp = 0;
                rect4.Y = spaceVertical + (fonty * screenY);
                for (int screenX = 0; screenX < 80; screenX++)
                {
                    // Fill the background
                    if (xp == 0)
                    {
                        xp = 1;
                        int bcolor = screenBColor[(screenX) + (80 * screenY)];
                        int p = screenX + 1;
                        // Run example: row backgrounds 0,0,0,4,4 give a 3-cell fill at column 0.
                        // xp then counts down to 0 at column 3, where a 2-cell fill is made.
                        while ((p < 80) && (bcolor == screenBColor[p + (80 * screenY)]))
                        {
                            xp++;
                            p++;
                        }
                        rect3 = new Rectangle(screenX * fontx + spaceHorizontal, spaceVertical + (screenY * fonty), (fontx * xp), fonty);
                        // Fills are skipped when they lie outside the clip rectangle, so a partial
                        // invalidation redraws only the affected cells.
                        if (e.ClipRectangle.IntersectsWith(rect3)) e.Graphics.FillRectangle(colors[bcolor], rect3);
                    }
                    // Draw the text
                    if ((screen[(screenX) + (80 * screenY)] > 32) || ((screenX == termx) && (screenY == termy)))
                    {
                        rect4.X = fontx * screenX + spaceHorizontal;
                        if (e.ClipRectangle.IntersectsWith(rect4))
                        {
                            if (screen[(screenX) + (80 * screenY)] == '_')
                            {
                                // Underscores are drawn in a rectangle raised 5 pixels and made 8
                                // pixels taller than the cell, while other glyphs use the plain
                                // cell rectangle.
                                e.Graphics.DrawString(screen[(screenX) + (80 * screenY)].ToString(), Font, colors[screenFColor[(screenX) + (80 * screenY)]], new Rectangle(rect4.X, rect4.Y - 5, rect4.Width, rect4.Height + 8), drawFormat);
                            }
                            else if (screen[(screenX) + (80 * screenY)] > 32)
                            {
                                e.Graphics.DrawString(screen[(screenX) + (80 * screenY)].ToString(), Font, colors[screenFColor[(screenX) + (80 * screenY)]], rect4, drawFormat);
                            }
                            else
                            {
                                // A cursor cell with no printable glyph is repainted with its
                                // background color before the cursor bar goes on top.
                                e.Graphics.FillRectangle(colors[screenBColor[(screenX) + (80 * screenY)]], rect4.X, rect4.Y, rect4.Width, rect4.Height);
                            }
                        }

                        // Draw the cursor
                        if ((screenX == termx) && (screenY == termy))
                        {
                            // The cursor is a bar along the bottom fifth of the cell, drawn with
                            // palette color 7. For a 20-pixel cell, u = 20 - 4 = 16, so rows 16 to
                            // 19 are filled.
                            int u = rect4.Bottom - rect4.Y;
                            u -= (u / 5);
                            e.Graphics.FillRectangle(colors[7], rect4.X, rect4.Y + u, rect4.Width, rect4.Height - u);
                        }
                    }
                    xp--;
                }
            }
        }

        public Size SetSize(int s)
        {
            Font f = null;
            string fontname = "Courier New";
            OperatingSystem osInfo = Environment.OSVersion;
            // The font family depends on the UI culture and the operating system's major version.
            // Every other case uses Courier New.
            if (Thread.CurrentThread.CurrentUICulture.Equals(new System.Globalization.CultureInfo("zh-CHS"))) 
            {
                if (osInfo.Version.Major == 6)
                {
                    fontname = "Microsoft YaHei";
                }
                else if (osInfo.Version.Major == 5)
                {
                    fontname = "SimSun";
                }
                else fontname = "Courier New";
            } 
            else fontname = "Courier New";
            // Sizes 1 to 5 map to 8, 11 and 13 points, then 15 and 18 points bold. Other values
            // leave f null.
            switch (s)
            {
                case 1: f = new Font(fontname, 8); break;
                case 2: f = new Font(fontname, 11); break;
                case 3: f = new Font(fontname, 13); break;
                case 4: f = new Font(fontname, 15, FontStyle.Bold); break;
                case 5: f = new Font(fontname, 18, FontStyle.Bold); break;
            }
            this.Font = f;
            Size newSize = TextRenderer.MeasureText("M", f);
            // Computes the same 80 by 25 grid size that the Font setter has just applied through
            // OnFontChanged.
            return new Size((newSize.Width / 2) * 80, newSize.Height * 25);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // Example: if "M" measures 16x20, each cell is 8x20 and the control becomes 640x500.
            Size newSize = TextRenderer.MeasureText("M", Font);
            this.fontx = newSize.Width / 2;
            this.fonty = newSize.Height;
            this.Size = new Size((newSize.Width / 2) * 80, newSize.Height * 25);
            this.Invalidate();
        }

        /// <summary>
        /// Finds the largest font, in half-point steps, whose cell fits the target. It starts at
        /// 0.5 points and grows until half the "M" width exceeds Width/80 or the "M" height exceeds
        /// Height/25, then steps back one half-point. Example: for 640x500, fx = 8 and fy = 20. If
        /// 12.5 points gives "M" at 18 pixels wide, then 9 &gt; 8 stops the loop, and the font
        /// becomes 12 points.
        /// </summary>
        public Size SetFontForSize(Size targetsize)
        {
            if (Font == null) return new Size(1, 1);
            int fx = targetsize.Width / 80;
            int fy = targetsize.Height / 25;
            float fontSize = 0;
            double maxSize;
            Font testFont;
            Size testSize;
            do
            {
                fontSize += 0.5f;
                testFont = new Font(Font.FontFamily, fontSize, Font.Style);
                testSize = TextRenderer.MeasureText("M", testFont);
                // Integer division truncates half the width before it is compared with the cell
                // budget.
                maxSize = testSize.Width / 2;
                if ((maxSize <= fx) && (testSize.Height <= fy)) { } else break;
            } while (true);
            // If even 0.5 points doesn't fit, raising fontSize to 1 makes the final size 0.5
            // rather than 0.
            if (fontSize == 0.5) fontSize = 1;
            Font = new Font(Font.FontFamily, fontSize - 0.5f, Font.Style);
            // The returned size is the one the Font setter just applied through OnFontChanged, and
            // the host uses it to center this control.
            return this.Size;
        }

        /// <summary>
        /// Indexed by the low seven bits of a character that has its high bit set, used only when
        /// UTF8TerminalEmulation is off.
        /// </summary>
        char[] AsciiToUnicode = new char[] { 'Ç', 'ü', 'é', 'â', 'ä', 'à', 'å', 'ç', 'ê', 'ë', 'è', 'ï', 'î', 'ì', 'Ä', 'Å', 'É', 'æ', 'Æ', 'ô', 'ö', 'ò', 'û', 'ù', 'ÿ', 'Ö', 'Ü', '¢', '£', '¥', '₧', 'ƒ', 'á', 'í', 'ó', 'ú', 'ñ', 'Ñ', 'ª', 'Ú', '¿', '⌐', '¬', '½', '¼', '¡', '«', '»', '▓', '▒', '░', '│', '┤', '╡', '╢', '╖', '╕', '╣', '║', '╗', '╝', '╜', '╛', '┐', '└', '┴', '┬', '├', '─', '┼', '╞', '╟', '╚', '╔', '╩', '╦', '╠', '═', '╬', '╧', '╨', '╤', '╥', '╨', '╘', '╒', '╓', '╫', '╪', '┘', '┌', '█', '▄', '▋', '▐', '▀', 'α', 'ß', 'Γ', 'π', 'Σ', 'σ', 'µ', 'τ', 'φ', 'θ', 'Ω', 'δ', '∞', 'ø', 'ε', '∏', '≡', '±', '≥', '≦', '⌠', '⌡', '÷', '≈', '°', '•', '·', '√', 'ⁿ', '²', '∎', '\u00A0' };
        public bool UTF8TerminalEmulation = false;
        /// <summary>
        /// Holds the partly decoded UTF-8 character and how many continuation bytes are still
        /// expected. This state carries over between calls.
        /// </summary>
        char utf8accumulator = '\0';
        int utf8accumulatorCount = 0;

        public void WriteChar(char c)
        {
            // Write a character to the terminal output
            if (c == 0) return;
            displayChanges = true;
            bool cancel = false;
            if (UTF8TerminalEmulation == true)
            {
                //
                // Handle UTF-8
                //
                cancel = true;
                // A lead byte of the form 110xxxxx keeps 5 bits and expects 1 continuation byte,
                // and 1110xxxx keeps 4 bits and expects 2. For example, 0xC3 0xA9 gives (3 << 6) +
                // 0x29 = 0xE9. Four-byte lead bytes match no branch and are dropped.
                if ((c & 128) == 0)
                {
                    // ASCII CHAR
                    utf8accumulator = c;
                    utf8accumulatorCount = 0;
                    cancel = false;
                }
                else if ((c & 224) == 192)
                {
                    utf8accumulator = (char)(c & ((char)31));
                    utf8accumulatorCount = 1;
                    cancel = true;
                }
                else if ((c & 240) == 224)
                {
                    utf8accumulator = (char)(c & ((char)15));
                    utf8accumulatorCount = 2;
                    cancel = true;
                }
                else if ((c & 192) == 128)
                {
                    if (utf8accumulatorCount > 0)
                    {
                        utf8accumulator <<= (char)6;
                        utf8accumulator = (char)(utf8accumulator + (ushort)(c & ((char)63)));
                        utf8accumulatorCount--;
                        cancel = (utf8accumulatorCount != 0);
                    }
                    else
                    {
                        // A continuation byte that arrives with nothing pending is discarded and
                        // resets the decoder.
                        utf8accumulator = (char)0;
                        utf8accumulatorCount = 0;
                        cancel = true;
                    }
                }
                if (cancel == true) return;
                c = utf8accumulator;
            }
            else
            {
                // Convert special extended ASCII characters to Unicode
                // This does not apply to UTF-8 strings
                if ((c & 128) != 0) c = AsciiToUnicode[c & 127];
            }
            // Runs after decoding, so raw codes 24 and 25 are shown as arrow glyphs rather than
            // treated as control characters.
            if (c == 24) { c = '↑'; } // Process 8-bit special keys
            if (c == 25) { c = '↓'; }

            // Before any array index is used, an out-of-range cursor is logged and clamped back to
            // the last column or row.
            if ((termx > 79) || (termy > 24)) { ManageabilityStack.AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Error, string.Format(Properties.Resources.WriteCharOutOfScreen, termx, termy)); if (termx > 79) termx = 79; if (termy > 24) termy = 24; }
            switch (c)
            {
                case (char)8:
                    // Back space
                    if (termx > 0)
                    {
                        termx--;
                        // Backspace blanks the character but keeps the cell's colors. It does
                        // nothing in column 0.
                        screen[termx + (80 * termy)] = (char)0;
                    }
                    break;
                case (char)10:
                    termy++;
                    if (termy == 25)
                    {
                        // Scrolls when a line feed passes row 24: rows 1-24 move up and the new
                        // last row is zeroed. Its colors become palette index 0, not the current
                        // colors.
                        Array.Copy(screen, 80, screen, 0, 80 * 24);
                        Array.Copy(screenFColor, 80, screenFColor, 0, 80 * 24);
                        Array.Copy(screenBColor, 80, screenBColor, 0, 80 * 24);
                        Array.Clear(screen, (80 * 24), 80);
                        Array.Clear(screenFColor, (80 * 24), 80);
                        Array.Clear(screenBColor, (80 * 24), 80);
                        termy = 24;
                    }
                    break;
                case (char)13:
                    // Carriage return only moves to column 0. A new line needs a separate line
                    // feed.
                    termx = 0;
                    break;
                default:
                    int x = termx + (80 * termy);
                    screen[x] = c;
                    if (currentReverse == false)
                    {
                        screenFColor[x] = currentFColor;
                        screenBColor[x] = currentBColor;
                    }
                    else
                    {
                        screenFColor[x] = currentBColor;
                        screenBColor[x] = currentFColor;
                    }
                    termx++;
                    if (termx >= 80)
                    {
                        termx = 0;
                        if (lineWrap == true) { termy++; }
                        // After wrapping past row 24, the cursor returns to row 0 instead of
                        // scrolling as a line feed does.
                        if (termy >= 25) termy = 0;
                    }
                    break;
            }
        }

        // Fix for arrow keys
        protected override bool IsInputKey(Keys keyData)
        {
            // Returning true for arrow keys makes them reach this control's key events instead of
            // being used to move focus between controls.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: return true;
                case Keys.Down: return true;
                case Keys.Right: return true;
                case Keys.Left: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooking Load here is what makes Setup run, so the palette exists only once the control
        /// has been loaded.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // TerminalControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "TerminalControl";
            this.Size = new System.Drawing.Size(512, 347);
            this.Load += new System.EventHandler(this.TerminalControl_Load);
            this.ResumeLayout(false);

        }
    }
}
