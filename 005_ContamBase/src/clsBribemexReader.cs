using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

namespace ContamBase
{
    public class clsBribemexReader
    {
        // 1. StreamReader interfaces with the file and ReadTypes and NextWord provide an
        //    abstraction of the I/O. The public Read methods parse words from a
        //    comma-separated record.
        // 2. Comments start with ! and continue to the end of the line.

        private StreamReader cSrRead;

        private Boolean bolNewLine;           // new line flag

        private Boolean endOfFileStar = false;
        // Used to indicate if an * should be interpreted as EOF or as part of a word.

        /// <summary>
        /// Controls whether reading an IDF
        /// </summary>
        public Boolean IDFReading = false;

        private StringBuilder strBuilder;

        // ReaderTypes enum
        public enum ReadTypes
        {
            reset = -1,
            nextword = 0,
            firstwordnextline = 1, 
            restofthisline = 2,   
            allofnextline = 3, 
            nextlineevenifcomment = 4
        }

        // constructor

        public clsBribemexReader(StreamReader Stream, Boolean EndOfFileStar)
            // Assumes the stream has been opened, resets bolNewLine and preps for searching by NextWord.
        {
            strBuilder = new StringBuilder();

            endOfFileStar = EndOfFileStar;

            cSrRead = Stream;

            if (cSrRead == null)
            {
                throw new Exception("Cannot have a null stream");
            }

            NextWord(ReadTypes.reset, 0);

            IDFReading = false;
        }

        // StreamReader properties

        public long StreamPosition
        {
            get
            {
                return cSrRead.BaseStream.Position;
            }
            set
            {
                cSrRead.BaseStream.Position = value;
            }
        }

        // StreamReader interface

        public void Rewind()
        {
            cSrRead.BaseStream.Seek(0L, SeekOrigin.Begin);
        }

        public Boolean EOF()
        {
            return cSrRead.EndOfStream;
        }

        public char ReadCharacter()
        {
            if (cSrRead.EndOfStream)
            {
                throw new EndOfStreamException("Reached the end of the file");
            }

            return (char)cSrRead.Read();
        }

        private void NextLine()
        // Reads to either EOF, or NL (end of this file line).
        {
            while (true)
            {
                char c;
                try
                {
                    c = ReadCharacter();
                }
                catch (EndOfStreamException)
                {
                    break;
                }
                if (c == '\n')
                {
                    // Remove the '\r' character.
                    if (strBuilder.Length > 0 && strBuilder[strBuilder.Length - 1] == '\r')
                        strBuilder.Remove(strBuilder.Length - 1, 1);
                    break;
                }
                strBuilder.Append(c);
            }
        }

        private string NextWord(ReadTypes Flag, short intMaxLength)
            // Flag of 0 = next word (increment past current field )
            // Flag of 1 = first word next line (increment past current field )
            // Flag of 2 = remainder of current line (do not increment )
            // Flag of 3 = entirety of the next line (increment past current field)
            // Flag of 4 = entirety of the next line, even if it is a comment
            // Flag of -1 = reset
        {
            strBuilder.Capacity = intMaxLength;

            char chrChar;
            bool bolNotDone = false;

            // on a reset condition, assume that the position is on the first character of a word
            if (Flag == ReadTypes.reset)                    // reset
            {
                bolNewLine = true;
                return "";
            }

            // on a Flag other than 0, (which is 'nextword') and not a new line
            if (Flag != ReadTypes.nextword && !bolNewLine)
            {
                NextLine();
                if (Flag != ReadTypes.restofthisline)
                    strBuilder.Length = 0;
                bolNewLine = true;
            }

            // if Flag is 2, read rest of this line, leave position ready to read from this line
            if (Flag == ReadTypes.restofthisline)
            {
                string strReturn = strBuilder.ToString(0, Math.Min(strBuilder.Length, intMaxLength));
                strBuilder.Length = 0;
                return strReturn;
            }

            // if Flag is 3, read the entire next line
            if (Flag == ReadTypes.allofnextline || Flag == ReadTypes.nextlineevenifcomment)
            {
                while (true)
                {
                    NextLine();
                    if (Flag == ReadTypes.nextlineevenifcomment ||
                        strBuilder.Length == 0 ||
                        (strBuilder.Length > 0 && strBuilder.ToString(0, 1) != "!"))
                        break;
                    strBuilder.Length = 0;
                }
                bolNewLine = true;
                string strReturn = strBuilder.ToString(0, Math.Min(strBuilder.Length, intMaxLength));
                strBuilder.Length = 0;
                return strReturn;
            }                


            // read until the first non whitespace (past any leading delimiters)
            strBuilder.Length = 0;
            while (!bolNotDone)
            {
                // check for EOF
                if (cSrRead.EndOfStream)
                {
                    return null;
                }

                try
                {
                    chrChar = ReadCharacter();
                }
                catch (EndOfStreamException)
                {
                    return null;
                }
                    
                switch (chrChar)
                {
                    case (',') :
                        if (IDFReading)
                        {
                            return "";
                        }
                        break;                                  // skip char if a comma, this is the end of a blank record

                    case ('!') :                              // if in a comment, skip the line
                        NextLine();
                        strBuilder.Length = 0;
                        break;

                    case ('*') :
                        if (endOfFileStar)
                        {
                            return null;
                        }
                        else
                        {
                            strBuilder.Append(chrChar);
                            bolNotDone = true;
                        }
                        break;                                   // end of file character, so return;

                    case ('\0') :                                // skip white space
                    case ('\t') :
                    case ('\n') :
                    case ('\r') :
                    case (' ') :
                        break;

                    default :
                        strBuilder.Append(chrChar);
                        bolNotDone = true;
                        break;
                }
            }

            // search until terminator is found...
            bolNotDone = false;             // starts at beginning of the sequence it was looking for
            bolNewLine = false;
            while (!bolNotDone)
            {
                // get the next character
                // check for EOF
                if (cSrRead.EndOfStream)
                {
                    break;              // a return is not needed here because the last word needs to
                }                       // be returned after the switch statement
                else
                {

                    try
                    {
                        chrChar = ReadCharacter();
                    }
                    catch (EndOfStreamException)
                    {
                        break; // break out of while loop, return below will return final word.
                    }

                    switch (chrChar)
                    {
                        case ('\n') :
                            bolNewLine = true;                    // set newline flag
                            bolNotDone = true;
                            break;
                        case ('\r') :
	                        bolNotDone = true;
	                        break;
                        case (' ') :
                            if (IDFReading) 
                            {
                                strBuilder.Append(chrChar);
                            }
                            else 
                            {
                                bolNotDone = true;
                            }
                            break;
                        case (',') :
	                        bolNotDone = true;
	                        break;
                        case (';') :
                            if (IDFReading) 
                            {
                                bolNotDone = true;
                            }
                            else 
                            {
                                strBuilder.Append(chrChar);
                            }
                            break;
	                    case ('\t') :
	                        bolNotDone = true;
	                        break;
	                    default :
                            strBuilder.Append(chrChar);
                            break;
                    }                    
                }
            }
            string s = strBuilder.ToString(0, Math.Min(strBuilder.Length, intMaxLength));
            strBuilder.Length = 0;
            return s;
        }


        // Public functions: ReadDouble, ReadSingle, ReadInteger, ReadShort, ReadString, ReadBoolean
        

        public double ReadDouble(ReadTypes Flag, string strFieldTitle, string strFieldContainer)
        {
            // Flag as per NextWord
            // strFieldTitle is for debugging...
            // ...it can be the title of the field being read
            // strFieldContainer is for debugging...
            // ...it can contain the title of the module or object containing the field
            // Example Usage:
            // dRoot.Float = ReadDouble(ReadTypes.firstwordnextline, "Root #1", "the root associated with discharge")

            string cdValue = NextWord(Flag, 20);

            try
            {
                return Convert.ToDouble(cdValue, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                if (strFieldContainer == "")
                { throw new Exception("A double precision float was expected for the " + strFieldTitle + 
                    " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
                else                    
                { throw new Exception("A double precision float was expected for the " + strFieldTitle + 
                    " of " + strFieldContainer + " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
            }            
        }

        public int ReadInteger(ReadTypes Flag, string strFieldTitle, string strFieldContainer)
        {
            // Flag as per NextWord
            // strFieldTitle is for debugging...
            // ...it can be the title of the field being read
            // strFieldContainer is for debugging...
            // ...it can contain the title of the module or object containing the field
            // Example Usage:
            // nRoot.Pos = ReadInteger(ReadTypes.firstwordnextline, "Root #1 Position", "the root position on the duct")

            string cdValue = NextWord(Flag, 20);

            try
            {
                return Convert.ToInt32(cdValue);
            }
            catch (Exception e)
            {
                if (strFieldContainer == "")
                { throw new Exception("An integer was expected for the " + strFieldTitle + 
                    " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
                else                    
                { throw new Exception("An integer was expected for the " + strFieldTitle + " of " + 
                    strFieldContainer + " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
            }            
        }

        public Int16 ReadShort(ReadTypes Flag, string strFieldTitle, string strFieldContainer)
        {
            // Flag as per NextWord
            // strFieldTitle is for debugging...
            // ...it can be the title of the field being read
            // strFieldContainer is for debugging...
            // ...it can contain the title of the module or object containing the field
            // Example Usage:
            // nRoot.Pos = ReadShort(ReadTypes.firstwordnextline, "Root #1 Position", "the root position on the duct")

            string cdValue = NextWord(Flag, 20);

            try
            {
                return Convert.ToInt16(cdValue);
            }
            catch (Exception e)
            {
                if (strFieldContainer == "")
                { throw new Exception("An integer was expected for the " + strFieldTitle + 
                    " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
                else
                { throw new Exception("An integer was expected for the " + strFieldTitle + 
                    " of " + strFieldContainer + " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
            }            
        }

        public float ReadSingle(ReadTypes Flag, string strFieldTitle, string strFieldContainer)
        {
            // Flag as per NextWord
            // strFieldTitle is for debugging...
            // ...it can be the title of the field being read
            // strFieldContainer is for debugging...
            // ...it can contain the title of the module or object containing the field
            // Example Usage:
            // dRoot.Float = ReadSingle(ReadTypes.firstwordnextline, "Root #1", "the root associated with discharge")

            string cdValue = NextWord(Flag, 20);

            try
            {
                return Convert.ToSingle(cdValue, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                if (strFieldContainer == "")
                    { throw new Exception("A single was expected for the " + strFieldTitle + 
                        " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
                else
                    { throw new Exception("A single was expected for the " + strFieldTitle + " of " +
                        strFieldContainer + " but [" + cdValue + "] was read." + "\r\n" + e.Message); }
            }
        }


        public string ReadString(ReadTypes Flag)
        {
            // Flag as per NextWord
            // Example Usage:
            // strRoot.Caption = ReadString(ReadTypes.firstwordnextline)

            return NextWord(Flag, 512);             // up to 512 characters
        }


        public Boolean ReadBoolean(ReadTypes Flag)
        {
            // Flag as per NextWord
            // Used for reading boolean integers (i.e. 0 or 1)
            // Example Usage:
            // bolRoot.DifferenceMethod = ReadBoolean(ReadTypes.restofthisline)

            return (Convert.ToInt32(NextWord(Flag, 160), CultureInfo.InvariantCulture) != 0);       // up to 160 characters
        }

        public string ReadLine()
        {
            return cSrRead.ReadLine();
        }

        public void SkipSection(int intSections)
            // Skips the next sections, where section is indicated by a -999 in position 0 of the line
        {
            string strLine;
            int intSectionCount = 0;

            while (intSectionCount < intSections)
            {
                strLine = cSrRead.ReadLine();
                if (strLine.Length > 3 && strLine.Substring(0, 4) == "-999")
                {
                    intSectionCount = intSectionCount + 1;
                }
            }
        }

        // Converters

        private bool intcon(string str, ref Int16 i)
            // convert string to 16 bit integer
        {
	        int j;
	        Boolean error = false;

            if (longcon(str, out j)) error = true;
	        if (j > 32767) error = true;
	        if (j < -32768) error = true;
	        if (error) 
            {
                i = 0;
            }
	        else 
	        {
		        i = (short)j;
	        }
	        return error;
        }

        private bool longcon(string str, out int i)
            // convert string to 32 bit integer
        {
            bool error = false;
            try
            {
                i = Convert.ToInt32(str, CultureInfo.InvariantCulture);
            }
            catch
            {
                error = true;
                i = 0;
            }            
            return error;
        }
        
        private bool datxcon(string s, out int day_of_year)
        {
	        // specific to date field in Cps file

	        int dd, i, mo;
	        int[] dm = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
	        int[] ml = {0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334};

	        i = s.IndexOf("/", 0, s.Length);  // find the slash in the string
	        mo = Convert.ToInt32(s.Substring(0, i), CultureInfo.InvariantCulture);
	        dd = Convert.ToInt32(s.Substring(i + 1, s.Length - (i + 1)), CultureInfo.InvariantCulture);
	        if ((mo < 1) || (mo > 12) || (dd < 1) || (dd > dm[mo - 1]))
            {
                day_of_year = 0;
                return true;
            }
            else
            {
                day_of_year = ml[mo - 1] + dd;  
                // find day_of_year for month and remainder (dd) of the days within this month
                return false;
            }
        }

        private bool datecon(string s, out int day_of_year)
            //  convert date of form "16 Mar" to day of year value [1..365]
        {
	        // specific to date field in Cps file

	        int i = 0, k = 0, mo = 0;
	        int dd = 0;
            string mon = "";
	        int[] ml = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
            int[] dm = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
            string[] smo = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };


	        // separate day and month
	        for (int j = 0; j < s.Length; j++)
	        {
		        if (Char.IsLetter(s, j))          // isletter
		        {
			        if (k > 0)
                    {                    
				        mon += Char.ToLower(s[j]);
                    }
			        else mon += Char.ToUpper(s[j]);
                    k++;
			        if (k > 3)
                    {
                        day_of_year = 1;
                        return true;
                    }
		        }
		        else if (Char.IsNumber(s, j))     // isnumber
		        {
			        if ((++i) > 2)
                    {
                        day_of_year = 1;
                        return true;
                    }
			        dd = 10 * dd + Convert.ToInt32(s[j]) - '0';
		        }
		        else if (s[j] != ' ')
                {
                    day_of_year = 1;
                    return true;
                }
	        } // for all characters

	        for (i = 0; i < 12; i++)
		        if (mon == smo[i]) break;
	        mo = i;
	        if ((mo == 12) || (dd < 1) || (dd > dm[mo]))
            {
                day_of_year = 1;
                return true;
            }
            else
            {
                day_of_year = ml[mo] + dd;
                // find day_of_year for month and remainder (dd) of the days within this month
                return false;
            }
        }
    }
}
