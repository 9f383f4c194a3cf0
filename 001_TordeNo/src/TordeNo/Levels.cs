/*
 * Holds two static tables of text-based grids and does no work of its own: every entry is one
 * string of rows separated by "\r\n", and every character in a row is a single cell code. The
 * entries are ordinary string literals joined with '+', so the compiler builds each grid as one
 * constant string. Both arrays are created when the class is first touched and shared by every
 * caller. Rows are not padded to a common width or count: a row can be 0 to 12 characters long,
 * and an entry can have anywhere from one row to more than twenty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace TordeNo
{
    /// <summary>
    /// Static holder for the two grid tables. It has no constructor logic and no methods, so every
    /// rule about the data comes from the literals themselves. Both fields are public, static and
    /// not readonly. Any code can therefore replace a whole array or a single entry, and the change
    /// is seen everywhere at once. Nothing here checks or normalises an entry. Ragged rows, blank
    /// rows, a missing final "\r\n" and the tab characters reach the reader exactly as written.
    /// </summary>
    public static class Levels
    {

        /// <summary>
        /// Array of grid strings. Cells are mostly lowercase letters, 'I', digits 2 to 9 and
        /// spaces, and one entry has a "\t\t" row. Worked example with entry 0: splitting on "\r\n"
        /// gives six empty rows, then a row of three spaces, then another empty row. Row 8 is
        /// eleven 'r' and row 9 is "gg", seven spaces and "rr", also eleven cells. Some rows end in
        /// a trailing space, so neighbouring entries are 11 or 12 wide. One entry's last row
        /// "yyyyyyyyyyy" has no "\r\n". Another entry starts with "\r\n33333333333" inside a single
        /// literal, which is still two separate rows.
        /// </summary>
        public static string[] levelArray = {
            "\r\n" +
        	"\r\n" +
        	"\r\n" +
        	"\r\n" +
        	"\r\n" +
        	"\r\n" +
            "   \r\n" +
        	"\r\n" +
        	"rrrrrrrrrrr\r\n" +
        	"gg       rr\r\n" +
        	"ggggggggggg\r\n" +
        	"\r\n",

            "     r      \r\n" +
        	"     r      \r\n" +
        	"     r      \r\n" +
        	"     r      \r\n" +
        	" gg  r  gg  \r\n" +
        	" gg  r  gg  \r\n" +
        	"     r      \r\n" +
        	"     r      \r\n" +
            "rrrrrrrrrrr \r\n" +
        	"rrrrrrrrrrr \r\n" +
        	"     r      \r\n" +
        	"     r      \r\n" +
        	" gg  r  gg  \r\n" +
        	" gg  r  gg  \r\n" +
        	"     r      \r\n" +
        	"     r      \r\n" +
        	"     r      \r\n" +
            "            \r\n" +
            "            \r\n" +
        	"            \r\n",

            "            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"rrrrrr      \r\n" +
        	"     yyyyyy \r\n" +
        	"gggggg      \r\n" +
        	"     bbbbbb \r\n" +
        	"rrrrrr      \r\n" +
        	"     yyyyyy \r\n" +
        	"gggggg      \r\n" +
            "      bbbbb \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n" +
        	"            \r\n",

            "\r\n" +
        	"\r\n" +
        	"     I\r\n" +
        	"     r\r\n" +
            "    r r\r\n" +
        	"   r l r \r\n" +
        	"  r l l r\r\n" +
        	"rr l o l rr\r\n" +
        	"rr l o l rr\r\n" +
        	"  r l l r\r\n" +
        	"   r l r\r\n" +
        	"    r r\r\n" +
        	"     r\r\n" +
        	"     I\r\n",

            "\r\n" +
        	"\r\n" +
        	"ggggg ggggg\r\n" +
        	"g g g g g g\r\n" +
        	"ggggg ggggg\r\n" +
        	"\r\n" +
        	"\r\n" +
        	"rrrrrrrrrrr\r\n" +
        	" r r r r r\r\n" +
        	"rrrrrrrrrrr\r\n" +
        	"\r\n" +
        	"\r\n" +
        	"ggggg ggggg\r\n" +
        	"g g g g g g\r\n" +
        	"ggggg ggggg\r\n" +
        	"\r\n",

            "\r\n" +
           "\r\n" +
            "\r\n" +
            "    rrr\r\n" +
            "    rrr\r\n" +
            "wwwwwwwwwww\r\n" +
            "wwwwwwwwwww\r\n" +
            "    rrr\r\n" +
            "    rrr\r\n" +
            "ooooooooooo\r\n" +
            "ooooooooooo\r\n" +
            "    rrr\r\n" +
            "    rrr\r\n",

            "            \r\n"+
            "            \r\n"+
            "     II     \r\n"+
            "     II     \r\n"+
            "    w  o    \r\n"+
            "    w  o    \r\n"+
            "   w w  o   \r\n"+
            "   w w  o   \r\n"+
            "II  o w  II \r\n"+
            "II  o w  II \r\n"+
            "  w  o  o   \r\n"+
            "  w  o  o   \r\n"+
            "   w   o    \r\n"+
            "   w   o    \r\n"+
            "    wII     \r\n"+
            "    wII     \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n"+
            "\r\n"+
            "r\r\n"+
            "oo\r\n"+
            "www\r\n"+
            "gggg\r\n"+
            "bbbbb\r\n"+
            "yyyyyy\r\n"+
            "ooooooo\r\n"+
            "llllllll\r\n"+
            "rrrrrrrrr\r\n"+
            "gggggggggg\r\n"+
            "3333333555b\r\n"+
            "\r\n",
                          
            "\r\n"+
            "\r\n"+
            "22I2I2I2I22\r\n"+
            "bbgyy2Yygrr\r\n"+
            "bbgyy2yygRr\r\n"+
            "bbgyy2yygrr\r\n"+
            "bbgyy2yygRr\r\n"+
            "     2\r\n"+
            "bBgyy2yygRr\r\n"+
            "bbgyy2yygrr\r\n"+
            "bBgyy2yygRr\r\n"+
            "bBgyy2yygRr\r\n"+
            "bBgyy2yygRr\r\n",

            "            \r\n"+
            "            \r\n"+
            "    wwwwww  \r\n"+
            "    wwrrww  \r\n"+
            "    wrwwrw  \r\n"+
            "    wrwwrw  \r\n"+
            "    wwrrww  \r\n"+
            "    wwwwww  \r\n"+
            "            \r\n"+
            "            \r\n"+
            "  III3I3I3I \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "3I3I3IIII   \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "    rrr\r\n"+
            "   rrrrr\r\n"+
            "  rrrrrrr\r\n"+
            " rr rrr rr\r\n"+
            " rrrrrrrrr\r\n"+
            "   r   r\r\n"+
            "  r rrr r\r\n"+
            " r r   r r\r\n"+
            "\r\n"+
            "    ggg\r\n"+
            "   ggggg\r\n"+
            "  ggggggg\r\n"+
            "  gg g gg\r\n"+
            "  ggggggg\r\n"+
            "   g g g\r\n"+
            "  g ggg g\r\n"+
            "\r\n",

            " g       g  \r\n"+
            " g   l   g  \r\n"+
            " g   l   g  \r\n"+
            " g   l   g  \r\n"+
            " g   l   g  \r\n"+
            " IlllllllI  \r\n"+
            " g   l   g  \r\n"+
            " g   l   g  \r\n"+
            " g   l   g  \r\n"+
            " ggggIgggg  \r\n"+
            "ooooooooooo \r\n"+
            " ooooooooo  \r\n"+
            "  ooooooo   \r\n"+
            "   ooooo    \r\n"+
            "    ooo     \r\n"+
            "     o      \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n"+
            "    rr\r\n"+
            "   rrrr\r\n"+
            "   rrrr\r\n"+
            "  rrrrrr\r\n"+
            "  rrrrrr\r\n"+
            " rrrrrrrr\r\n"+
            " rrrrrrrr\r\n"+
            " rrrrrrrr\r\n"+
            "   yo\r\n"+
            "   yo\r\n"+
            "   yo\r\n"+
            "   yo\r\n"+
            "   yo g\r\n"+
            "   IIII\r\n",

            "            \r\n"+
            " I          \r\n"+
            " I g g g I  \r\n"+
            " I  g g  I  \r\n"+
            " I g g g I  \r\n"+
            " I  g7g  I  \r\n"+
            " I r r r I  \r\n"+
            " I  r r  I  \r\n"+
            " I r r r I  \r\n"+
            " I       I  \r\n"+
            " IIIIIIIII  \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n"+
            "\r\n"+
            "gggggIggggg\r\n"+
            "ggggIrIgggg\r\n"+
            "gggIrrrIggg\r\n"+
            "ggIrrrrrIgg\r\n"+
            " IrrrrrrrI \r\n"+
            " 4rrrrrrr4 \r\n"+
            " 4rrrrrrr4 \r\n"+
            " 4rrrrrrr4 \r\n"+
            " 4rrrrrrr4 \r\n"+
            " 4rrrrrrr4 \r\n"+
            " \r\n",

            "            \r\n"+
            "            \r\n"+
            " I          \r\n"+
            " I          \r\n"+
            " I       yy \r\n"+
            " I   ggg yy \r\n"+
            " Ioogggggyy \r\n"+
            " Ioogrrrgyy \r\n"+
            "    grrrgyy \r\n"+
            " Ioogrrrgyy \r\n"+
            " Ioogggggyy \r\n"+
            " I   ggg yy \r\n"+
            " I       yy \r\n"+
            " I          \r\n"+
            " IIIIIIIIII \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n"+
            "\r\n"+
            "wwwwwwwwwww\r\n"+
            "wwwwwwwwwww\r\n"+
            "wwwbwwwwwww\r\n"+
            "wwbbwwwwwww\r\n"+
            "wbbbwwwwwww\r\n"+
            "bbbbbbbbbbb\r\n"+
            "bbbbbbbbbbb\r\n"+
            "wbbbwwwwwww\r\n"+
            "wwbbwwwwwww\r\n"+
            "wwwbwwwwwww\r\n"+
            "wwwwwwwwwww\r\n"+
            "wwwwwwwwwww\r\n",

            "\r\n"+
            "\r\n"+
            "     I\r\n"+
            "\r\n"+
            "  I rrr I\r\n"+
            "   ryryr\r\n"+
            "   yyyyy\r\n"+
            " I ygygy I\r\n"+
            "   ggggg\r\n"+
            "   gygyg\r\n"+
            " I yyyyy I\r\n"+
            "   yryry\r\n"+
            "  I rrr I\r\n"+
            "\r\n"+
            "     I\r\n",

            "     b\r\n" +
            "     b\r\n" +
            "     b\r\n" +
            "    bbb\r\n" +
            "   bbbbb \r\n" +
            "  rrrrrrr \r\n" +
            "  rrrrrrr\r\n" +
            "  rrrrrrr\r\n" +
            "   rrrrr\r\n" +
            "   rrrrr\r\n" +
            "    rrr\r\n" +
            "    rrr\r\n" +
            "    333\r\n" +
            "\r\n" +
            "     I\r\n",

            "            \r\n" +
            "            \r\n" +
            " 3g3g3g3g3  \r\n" +
            " ggggggggg  \r\n" +
            " 3ggggggg3  \r\n" +
            " ggggggggg  \r\n" +
            " 3ggggggg3  \r\n" +
            " ggggggggg  \r\n" +
            " wwwwwwwww  \r\n" +
            "  wwwwwwkw  \r\n" +
            "   wwwwwww  \r\n" +
            "    wwwwww  \r\n" +
            "     wwww   \r\n" +
            "      ww    \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n",

            "      \r\n" +
            "      \r\n" +
            "ygygyIr2r2r\r\n" +
            "     I\r\n" +
            "gygygIr2r2r\r\n" +
            "     I\r\n" +
            "ygygyIr3r3r\r\n" +
            "     I\r\n" +
            "gygygIr3r3r\r\n" +
            "     I\r\n" +
            "ygygyIr4r4r\r\n" +
            "  o  I\r\n" +
            " o o Ir4r4r\r\n" +
            "  o  I\r\n" +
            "IIIIIIrrrrr\r\n",

            "            \r\n" +
            "yyyyyyyyggg\r\n" +
            "            \r\n" +
            "yyyyyyygggg \r\n" +
            "            \r\n" +
            "yyyyyyggggg \r\n" +
            "            \r\n" +
            "yyyyygggggg\r\n" +
            "           \r\n" +
            "yyyyggggggg\r\n" +
            "           \r\n" +
            "yyygggggggg\r\n" +
            "           \r\n" +
            "yyggggggggg\r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n",

            "\r\n" +
            "\r\n" +
            "rrryybbooog\r\n" +
            "rrryybbooog\r\n" +
            "oryyrbbyyog\r\n" +
            "oryyrbbyyog\r\n" +
            "ooorrryybbg\r\n" +
            "ooorrryybbg\r\n" +
            "ggggll wbbg\r\n" +
            "ggggll wbbg\r\n" +
            "     llwww\r\n" +
            "     llwww\r\n" +
            "    r\r\n" +
            "    r\r\n" +
            "   rrr\r\n" +
            "   rrr\r\n",

            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "rrrrrIbbbbb \r\n" +
            "rrrrrIbbbbb \r\n" +
            "rrrrrIbbbbb \r\n" +
            "gggggIggggg \r\n" +
            "gggggIggggg \r\n" +
            "gggggIggggg \r\n" +
            "bbbbbIrrrrr \r\n" +
            "bbbbbIrrrrr \r\n" +
            "bbbbbIrrrrr \r\n" +
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n"+
            "\r\n"+
            " I\r\n"+
            " I\r\n"+
            " I   555\r\n"+
            " I  5ggg5\r\n"+
            " I 5ggggg5\r\n"+
            " I5ggyyygg5\r\n"+
            " I 5ggggg5\r\n"+
            " I  5ggg5\r\n"+
            " I   555\r\n"+
            " I\r\n"+
            " I\r\n"+
            " I\r\n"+
            " IIIIIIIIII\r\n",

            "\r\n"+
            "\r\n"+
            "ooooooooooo\r\n"+
            "ooooo ooooo\r\n" +
            "ggrr   rrgg\r\n"+
            "grr     rrg\r\n"+
            "gr   3   rg\r\n"+
            "r   4I3   r\r\n"+
            "r  4III3  r\r\n"+
            "I 3IIIII3 I\r\n"+
            "r  3III4  r\r\n"+
            "r   3I4   r\r\n"+
            "gr   3   rg\r\n"+
            "grr     rrg\r\n"+
            "ggrr   rrgg\r\n"+
            "wwwww wwwww\r\n"+
            "wwwwwwwwwww\r\n",

            "            \r\n"+
            "            \r\n"+
            "wwwwwwwwwww \r\n"+
            "wwwwwwwwwww \r\n"+
            "wwwbwwwbwww \r\n"+
            "wwbbwwwbbww \r\n"+
            "wbbbwwwbbbw \r\n"+
            "bbbbbbbbbbb \r\n"+
            "bbbbbbbbbbb \r\n"+
            "wbbbwwwbbbw \r\n"+
            "wwbbwwwbbww \r\n"+
            "wwwbwwwbwww \r\n"+
            "wwwwwwwwwww \r\n"+
            "wwwwwwwwwww \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "rrrrrrrrrrr \r\n"+
            "rrr       r \r\n"+
            "rrrrrrrrr r \r\n"+
            "rrrorrrrr r \r\n"+
            "r         r \r\n"+
            "r rorrrrr r \r\n"+
            "rrrrrrrrr r \r\n"+
            "r r   r r r \r\n"+
            "r rrrrr r r \r\n"+
            "r rrrrr r r \r\n"+
            "rrrrrrrrr r \r\n"+
            "r   r   r r \r\n"+
            "rrrrrrrrr r \r\n"+
            "rrrrrrrrr r \r\n"+
            "rrrrrrrrr r \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "rrrrrrrrrrr \r\n"+
            "            \r\n"+
            " rrrrrrrrr  \r\n"+
            "            \r\n"+
            "  rrrrrrr   \r\n"+
            "            \r\n"+
            "   rrrrr    \r\n"+
            "            \r\n"+
            "    rrr     \r\n" +
            "            \r\n" +
            "     y      \r\n" +
            "            \r\n" +
            "    yyy     \r\n" +
            "            \r\n" +
            "   yyyyy    \r\n" +
            "            \r\n" +
            "  yyyyyyy   \r\n" +
            "            \r\n" +
            " yyyyyyyyy  \r\n" +
            "            \r\n" +
            "\r\n" +
            "\r\n" +
            "\r\n" +
            "yyyyyyyyyyy",

            "  yyy I yyy \r\n" +
            "  yyy   yyy \r\n" +
            "  yyy I yyy \r\n" +
            "      I     \r\n" +
            "     I      \r\n" +
            " www I www  \r\n" +
            " www   www  \r\n" +
            " www I www  \r\n" +
            "     I      \r\n" +
            "    I       \r\n" +
            "ooo I ooo   \r\n" +
            "ooo   ooo   \r\n" +
            "ooo I ooo   \r\n" +
            "    I       \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n",

            "\r\n" +
            "\r\n" +
            " 9 9 9 9 9\r\n" +
            "  b b b b\r\n" +
            " 9 g g g 9\r\n" +
            "  b r r b\r\n" +
            " 9 g r g 9\r\n" +
            "  b r r b\r\n" +
            " 9 g g g 9\r\n" +
            "  b b b b\r\n" +
            " 9 9 9 9 9\r\n" +
            "\r\n" +
            "\r\n",

            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            " III333III  \r\n" +
            " ooooooooo  \r\n" +
            " owbwwwbwo  \r\n" +
            " owbwwwbwo  \r\n" +
            " ooooooooo  \r\n" +
            " IIIgggIII  \r\n" +
            " oroooooro  \r\n" +
            " orrrrrrro  \r\n" +
            " ooorrrooo  \r\n" +
            " ooooooooo  \r\n" +
            " IIIIIIIII  \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n",

            "\r\n"+
            "\r\n"+
            "rrllggwwbbb\r\n"+
            "IIllggwwbII  \r\n"+
            "\r\n"+
            "\r\n"+
            "ggwwbbyyooo\r\n"+
            "IIwwbbyyoII  \r\n"+
            "\r\n"+
            "\r\n"+
            "yyllrrggwww\r\n"+
            "IIllrrggwII  \r\n"+
            "\r\n"+
            "\r\n"+
            "bbwwggllrrr\r\n"+
            "IIwwggllrII  \r\n",

            "            \r\n" +
            "            \r\n" +
            "     bbbbbb \r\n" +
            "    wwwwwww \r\n" +
            "   yyyyyyyy\r\n" +
            "  ooooooooy \r\n" +
            " rrrrrrrrry \r\n" +
            " rrrrrrrrry \r\n" +
            " rr     rry \r\n" +
            " rr     rry \r\n" +
            " rr     rry \r\n" +
            " rr     rry \r\n" +
            " rr     rry \r\n" +
            " rrrrrrrrry \r\n" +
            " rrrrrrrrr  \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n",

            "\r\n" +
            "\r\n" +
            "         yy\r\n" +
            "        yy\r\n" +
            " rr    yy\r\n" +
            "rggr  yy\r\n" +
            "2rgggrr\r\n" +
            " 3rrgggrr\r\n" +
            "  45rrgggrr\r\n" +
            "    67rrggr\r\n" +
            "      89rr9\r\n" +
            "        99\r\n",

            "l         y \r\n" +
            "ll       yy \r\n" +
            "lll     yyy \r\n" +
            "llll   yyyy \r\n" +
            "lrrll yyyyy \r\n" +
            "rrrrlyyyyyy \r\n" +
            "Irrrrrryyyy \r\n" +
            "ggrrrrrrryy \r\n" +
            "ggIgrrrrrrr \r\n" +
            "ggggggrrrrr \r\n" +
            "ggggggIgrrI \r\n" +
            "ggggggggggg \r\n" +
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n" +
            "     wo\r\n" +
            "    wwoo\r\n" +
            "    wwoo\r\n" +
            "   wwwwoo\r\n" +
            "   wwwwoo\r\n" +
            "  wwwbwwoo\r\n" +
            " wwggbgwwoo\r\n" +
            " wgggbbggww\r\n" +
            " wgggbbggww\r\n" +
            "ggggggbbggg\r\n" +
            "gggggggbbgg\r\n" +
            "ggggggggbbb\r\n" +
            "2rr2rrr2rr2\r\n",

            "   ggg g    \r\n" +
            "  gg gggg   \r\n" +
            " gggggggg   \r\n" +
            " ggggggggg  \r\n" +
            " ggoggogg   \r\n" +
            "  goo ogg   \r\n" +
            "  ggoogg    \r\n" +
            "   gog      \r\n" +
            "    oo      \r\n" +
            "    oo      \r\n" +
            "    oo      \r\n" +
            "    oo      \r\n" +
            "lllloolllll \r\n" +
            "lllloolllll \r\n" +
            "lllllllllll \r\n" +
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n"+
            "            \r\n",

            "\r\n" +
            " 5555 4  4\r\n" +
            " 5    4  4\r\n" +
            " 555  4444\r\n" +
            "    5    4\r\n" +
            " 555     4\r\n" +
            "\r\n" +
            " 333  222\r\n" +
            "    3    2\r\n" +
            " 333    2\r\n" +
            "    3  2\r\n" +
            " 333  2222\r\n" +
            "\r\n" +
            " \r\n",

            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            " gr         \r\n" +
            " grr        \r\n" +
            " gIrr       \r\n" +
            " gIyrr      \r\n" +
            " gIyyrr     \r\n" +
            " gIyyyrr    \r\n" +
            " gIyyyyrr   \r\n" +
            " gIyyyyyrr  \r\n" +
            " gIyyyyyyrr \r\n" +
            " gIIIIIIIIr \r\n" +
            " gggggggggg \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n" +
            "            \r\n",

            "\r\n"+
            "   wwwww \r\n"+
            "   wrrrw \r\n"+
            "   wrrrw \r\n"+
            "   wwwww \r\n"+
            "   wooow \r\n"+
            "   wooow \r\n"+
            "   wwwww \r\n"+
            "   wgggw \r\n"+
            "   wgggw \r\n"+
            "   wwwww \r\n"+
            "    2w2\r\n"+
            "    2w2\r\n"+
            "    2w2\r\n"+
            "   44444\r\n"+
            "  II2I2II\r\n",
            
            "            \r\n"+
        "r g o r g g \r\n"+
        "r g o r g g \r\n"+
        "r g o r g g \r\n"+
        "r g o r g r \r\n"+
        "g o r g o r \r\n"+
        "g o r g o r \r\n"+
        "I I I I I I \r\n"+
        "g o r g o r \r\n"+
        "o r g o r o \r\n"+
        "o r g o r o \r\n"+
        "o r g o r o \r\n"+
        "o r g o r o \r\n"+
        "I I I I I I \r\n"+
        "b b b b b b \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n",

            "   gg ww\r\n"+
            "   gg ww\r\n"+
            "  gg   ww\r\n"+
            "  gg   ww\r\n"+
            " gg  9  ww\r\n"+
            " gg  9  ww\r\n"+
            "  gg   ww\r\n"+
            "  gg   ww\r\n"+
            "   gg ww\r\n"+
            "   gg ww\r\n"+
            "  gg   ww\r\n"+
            "  gg   ww\r\n"+
            " gg  9  ww\r\n"+
            " gg  9  ww\r\n"+
            "  gg   ww\r\n"+
            "  gg999ww\r\n"+
            "",

        "            \r\n"+
        "            \r\n"+
        "yyyygkgyyyy \r\n"+
        "yyyygkgyyyy \r\n"+
        "IIIygkgyIII \r\n"+
        "IIIy   yIII \r\n"+
        "IIIy   yIII \r\n"+
        "IIIy   yIII \r\n"+
        "IIIy   yIII\r\n"+
        "IIIy   yIII\r\n"+
        "IIIy   yIII \r\n"+
        "IIIy   yIII\r\n"+
        "IIIy   yIII\r\n"+
        "IIIy   yIII\r\n"+
        "IIIy   yIII \r\n"+
        "IIII3 3IIII\r\n"+
        "IIIII IIIII\r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n",

        "\r\n"+
        "\r\n"+
        "IIyyIIIyyII\r\n"+
        "g   rrr   g\r\n"+
        "g   rrr   g\r\n"+
        "g   rrr   g\r\n"+
        "IIIrrIrrIII\r\n"+
        "g   rrr   g\r\n"+
        "g   rrr   g\r\n"+
        "g   rrr   g\r\n"+
        "IIyyIIIyyII\r\n"+
        "g   rrr   g\r\n"+
        "g   rrr   g\r\n"+
        "g   rrr   g\r\n"+
        "IIIrrIrrIII\r\n",

          "            \r\n"+
        "            \r\n"+
        "wwrr   rrww \r\n"+
        "wwrr   rrww \r\n"+
        "wwrI3 3Irww \r\n"+
        "wwrI   Irww \r\n"+
        "wwrI   Irww \r\n"+
        "wwrI 3 Irww \r\n"+
        "wwrI   Irww \r\n"+
        "wwrI   Irww \r\n"+
        "wwrI3 3Irww \r\n"+
        "wwrI   Irww \r\n"+
        "wwrI   Irww \r\n"+
        "wwrI   Irww \r\n"+
        "IIII   IIII\r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n",

        "     I\r\n"+
        " 3g  I  b3\r\n"+
        " 3  rIy  3\r\n"+
        " 3g  I  b3\r\n"+
        " 3  rIy  3\r\n"+
        " 3g  I  b3\r\n"+
        " 3  rIy  3\r\n"+
        " 3g  I  b3\r\n"+
        " 3  rIy  3\r\n"+
        " 3g  I  b3\r\n"+
        " 3       3\r\n"+
        " 3       3\r\n"+
        " IIIIIIIII\r\n",

       "yyyyyyyyyyy \r\n"+
       "y ggggggg y \r\n"+
       "y g r r g y \r\n"+
       "y g r r g y \r\n"+
       "y g r r g y \r\n"+
       "y g r r g y \r\n"+
       "y g r r g y \r\n"+
       "y g r r g y \r\n"+
       "y g r r g y \r\n"+
       "y g     g y \r\n"+
       "y         y \r\n"+
       "            \r\n"+
       " IIII IIII  \r\n"+
       "            \r\n"+
       "            \r\n"+
       "            \r\n"+
       "            \r\n"+
       "            \r\n"+
       "            \r\n"+
       "            \r\n",

       "9999999999\r\n"+
       "9   rrrr\r\n"+
       "9  rrrrrr\r\n"+
       "9 rr    rr\r\n"+
       "9 rr    rr\r\n"+
       "9      rr\r\n"+
       "9     rr\r\n"+
       "9    rr\r\n"+
       "9    rr\r\n"+
       "9    rr\r\n"+
       "9    rr\r\n"+
       "9    rr\r\n"+
       "9\r\n"+
       "9    gg\r\n"+
       "9    gg\r\n",

       "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "   44444    \r\n"+
        "  4yyyyy4   \r\n"+
        " 34y444y44  \r\n"+
        " 4gyb4byg4  \r\n"+
        " 4gyb4byg4  \r\n"+
        " 4gy444yg4  \r\n"+
        " 44yyyyy44  \r\n"+
        " 444444444  \r\n"+
        " 3       4  \r\n"+
        " 3444 4443  \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n",

        "r    gggggg\r\n"+
        "rr    ggggg\r\n"+
        "rrr    gggg\r\n"+
        "rrrr    ggg\r\n"+
        "rrrrr    gg\r\n"+
        "rrrrrr    g\r\n"+
        "rrrrr    gg\r\n"+
        "rrrr    ggg\r\n"+
        "rrr    gggg\r\n"+
        "rr    ggggg\r\n"+
        "r    gggggg\r\n"+
        "rr    ggggg\r\n"+
        "rrr    gggg\r\n"+
        "rrrr    ggg\r\n"+
        "rrrrr    gg\r\n"+
        "rrrrrr    g\r\n",

        "            \r\n"+
        "            \r\n"+
        "  r         \r\n"+
        "  rr        \r\n"+
        "  rrr       \r\n"+
        "  rrrr  g   \r\n"+
        "  rrr  gg   \r\n"+
        "  rr  ggg   \r\n"+
        "  r  gggg   \r\n"+
        "      ggg   \r\n"+
        "  o    gg   \r\n"+
        "  oo    g   \r\n"+
        "  ooo       \r\n"+
        "  oooo  l   \r\n"+
        "  ooo  ll   \r\n"+
        "  oo  lll   \r\n"+
        "  o  llll   \r\n"+
        "      lll   \r\n"+
        "       ll   \r\n"+
        "        l   \r\n",

        "\r\n33333333333\r\n"+
        "rrrrrrrrrrr\r\n"+
        "wwwwwwwwwww\r\n"+
        "rr3333333rr\r\n"+
        "ww3     3ww\r\n"+
        "rr3     3rr\r\n"+
        "ww3     3ww\r\n"+
        "rr3     3rr\r\n"+
        "ww322 23www\r\n"+
        "rrrr2 2rrrr\r\n"+
        "wwww2 2wwww\r\n"+
        "rrrr2 2rrrr\r\n"+
        "wwww2 2wwww\r\n"+
        "rrrr2 2rrrr\r\n"+
        "IIII4 4IIII\r\n",

        "            \r\n"+
        "       l    \r\n"+
        "   lllll    \r\n"+
        "    lll     \r\n"+
        "    log     \r\n"+
        "    oooo    \r\n"+
        "    ooo     \r\n"+
        "     o      \r\n"+
        "    rrr     \r\n"+
        "    rrrr    \r\n"+
        "   rrrrr    \r\n"+
        "   rrrrrr   \r\n"+
        "  oorr oo   \r\n"+
        "  oorrr o   \r\n"+
        "    bbbb    \r\n"+
        "   bb bb    \r\n"+
        "   bb bb    \r\n"+
        "   bb  b    \r\n"+
        "   bll ll   \r\n"+
        "            \r\n",

        "\r\n"+
        "\r\n"+
        " 4444    I\r\n"+
        " 4ryg\r\n"+
        " 4yg\r\n"+
        " 4g  w   \r\n"+
        " 4   w   4\r\n"+
        " 4 wwlww 4\r\n"+
        "     w   4\r\n"+
        "     w  g4\r\n"+
        "       gy4\r\n"+
        "      gyr4\r\n"+
        " I    4444\r\n",

         "            \r\n"+
        "            \r\n"+
        " y   r   y  \r\n"+
        " y   r   y  \r\n"+
        "  y  r  y   \r\n"+
        "  y  r  y   \r\n"+
        "   y r y    \r\n"+
        "   y r y    \r\n"+
        "    666     \r\n"+
        "    666     \r\n"+
        " rrr6l6rrr  \r\n"+
        " rrr6l6rrr  \r\n"+
        "    666     \r\n"+
        "    666     \r\n"+
        "   y r y    \r\n"+
        "   y r y    \r\n"+
        "  y  r  y   \r\n"+
        "  y  r  y   \r\n"+
        " y   r   y  \r\n"+
        " y   r   y  \r\n",

        "\r\n"+
        "\r\n"+
        "ggggggggggg\r\n"+
        "ggggggggggg\r\n"+
        " gg     gg\r\n"+
        " gg     gg\r\n"+
        "  gg   gg\r\n"+
        "  gg   gg\r\n"+
        "   gg gg\r\n"+
        "   gg gg\r\n"+
        "    ggg\r\n"+
        "    ggg\r\n",

        "            \r\n"+
        "            \r\n"+
        "ggggggggggg \r\n"+
        "bbbbbbbbbbb \r\n"+
        "bbbbbbbbbbb \r\n"+
        "bbbbbbbbbbb \r\n"+
        "bbbbbbbbbbb \r\n"+
        "33333333333 \r\n"+
        "66666666666 \r\n"+
        "55555555555 \r\n"+
        "44444444444 \r\n"+
        "bbbbbbbbbbb \r\n"+
        "bbbbbbbbbbb \r\n"+
        "bbbbbbbbbbb \r\n"+
        "bbbbbbbbbbb \r\n"+
        "ggggggggggg \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n",

        "\r\n"+
        "     I\r\n"+
        " rrr I yyy\r\n"+
        " rgr I ygy\r\n"+
        " rgr I ygy\r\n"+
        " rgr I ygy\r\n"+
        " rrr I yyy\r\n"+
        "     I\r\n"+
        " IIIIIIIII\r\n"+
        "     I\r\n"+
        " www I bbb\r\n"+
        " wgw I bgb\r\n"+
        " wgw I bgb\r\n"+
        " wgw I bgb\r\n"+
        " www I bbb\r\n"+
        "     I\r\n"+
        "\r\n",

        "            \r\n"+
        "            \r\n"+
        "I         I \r\n"+
        "            \r\n"+
        " IrrrrrrrI  \r\n"+
        " rIgggggIr  \r\n"+
        " rgIlllIgr  \r\n"+
        " rglIyIlgr  \r\n"+
        " rgly3ylgr  \r\n"+
        " rgly3ylgr  \r\n"+
        " rglIyIlgr  \r\n"+
        " rgIlllIgr  \r\n"+
        " rIgggggIr  \r\n"+
        " IrrrrrrrI  \r\n"+
        "            \r\n"+
        "I         I \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n"+
        "            \r\n",

        "22222222222\r\n"+
        "3 l   r  o\r\n"+
        "3 33333333l\r\n"+
        "4r5      4\r\n"+
        "4 5r 5   5y\r\n"+
        "5 6 r6   6\r\n"+
        "5l6r 7   7\r\n"+
        "6 7 r88888r\r\n"+
        "6 7   r   o\r\n"+
        "7o8     l\r\n"+
        "7 888888888\r\n"+
        "8 y o\r\n"+
        "8  l r\r\n"+
        "99999999\r\n",

        "            \r\n" +
        "   IIIIIII  \r\n" +
        " g          \r\n" +
        " g ggggggg  \r\n" +
        " g g     g  \r\n" +
        " g g ggg g  \r\n" +
        " g g g g g  \r\n" +
        " g g g g g  \r\n" +
        " g g g g g  \r\n" +
        " g g g g g  \r\n" +
        " g g g g g  \r\n" +
        " g g g g g  \r\n" +
        " g g   g g  \r\n" +
        " g ggggg g  \r\n" +
        " g       g  \r\n" +
        " ggggggggg  \r\n" +
        "            \r\n" +
        " IIIIIII    \r\n" +
        "            \r\n" +
        "            \r\n",

        "gggggg\r\n" +
        "gyyyyg\r\n" +
        "gyrryg\r\n" +
        "gyrryg\r\n" +
        "gyrrryg\r\n" +
        "gyrrrryg\r\n" +
        " gyrrrryg\r\n" +
        "  gyrrrryg\r\n" +
        "   gyrrrryg\r\n" +
        "    gyrrryg\r\n" +
        "     gyrryg\r\n" +
        "     gyrryg\r\n" +
        "     gyyyyg\r\n" +
        "     gggggg\r\n",

        "            \r\n" +
        "            \r\n" +
        " w          \r\n" +
        " w          \r\n" +
        " gr         \r\n" +
        " gr         \r\n" +
        " ryb        \r\n" +
        " ryb        \r\n" +
        " ybyr       \r\n" +
        " ybyr       \r\n" +
        " yyrgw      \r\n" +
        " yyrgw      \r\n" +
        " ryyrgry    \r\n" +
        " ryyrgry    \r\n" +
        " gryyryyr   \r\n" +
        " gryyryyr   \r\n" +
        " wybbyyrgw  \r\n" +
        " wybbyyrgw  \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " yyyyyyyy\r\n" +
        " yyyyyyyy\r\n" +
        " yy    yy\r\n" +
        " yy    yy\r\n" +
        " yyyyyyyy\r\n" +
        " yyyyyyyy\r\n" +
        " yyyy\r\n" +
        " yyyy\r\n" +
        " yy  yy\r\n" +
        " yy  yy\r\n" +
        " yy    yy\r\n" +
        " yy    yy\r\n",

        "\r\n" +
        " yyyyyyyy\r\n" +
        " yyyyyyyy\r\n" +
        " yy    yy\r\n" +
        " yy    yy\r\n" +
        " yyyyyyyy\r\n" +
        " yyyyyyyy\r\n" +
        " yy  \r\n" +
        " yy  \r\n" +
        " yy    \r\n" +
        " yy    \r\n" +
        " yy      \r\n" +
        " yy      \r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " grrg rrgg  \r\n" +
        " gr3g 3rgg  \r\n" +
        " grrg rrgg  \r\n" +
        " 3rrg rrgg  \r\n" +
        " gr3g rrg3  \r\n" +
        " grrg r3gg  \r\n" +
        " gggg rrgg  \r\n" +
        " gggg rr3g  \r\n" +
        " gr3g rrgg  \r\n" +
        " grrg rr3g  \r\n" +
        " g3rg 3rgg  \r\n" +
        " grrg rrgg  \r\n" +
        " gr3g rrgg  \r\n" +
        " grrg rrgg  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

         "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " 333333333  \r\n" +
        " 3       3  \r\n" +
        " 3 rrrrr 3  \r\n" +
        " 3 rrrrr 3  \r\n" +
        " 3 r   r 3  \r\n" +
        " 3 r 7 r 3  \r\n" +
        " 3 r 7 r 3  \r\n" +
        " 3 r   r 3  \r\n" +
        " 3 rrrrr 3  \r\n" +
        " 3 rrrrr 3  \r\n" +
        " 3       3  \r\n" +
        " 333333333  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "olrrloolryg\r\n" +
        "ol rlool yg\r\n" +
        "olrrloolryg\r\n" +
        "olrrloo ryg\r\n" +
        "olr loolryg\r\n" +
        "olrrlool yg\r\n" +
        "olrrl olryg\r\n" +
        "ol rloolryg\r\n" +
        "olrrloo ryg\r\n" +
        " lrrloolryg\r\n" +
        "olrrloolryg\r\n" +
        "\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "loglybywyol \r\n" +
        "g lww bby l \r\n" +
        "roI yyb yyy \r\n" +
        "g wbb rwy o \r\n" +
        "rgI ryy byg \r\n" +
        "l wbb yby l \r\n" +
        "gwI ybb yyo \r\n" +
        "w bbw bbo o \r\n" +
        "rbI bbr bow \r\n" +
        "l rrr gwr o \r\n" +
        "wlw www oll \r\n" +
        "lllolglrrlg \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "          9\r\n" +
        "          9\r\n" +
        "         8\r\n" +
        "         8\r\n" +
        "        7\r\n" +
        "        7\r\n" +
        "       6\r\n" +
        "       6\r\n" +
        "      r\r\n" +
        "      r\r\n" +
        "     5\r\n" +
        "     5\r\n" +
        "    4\r\n" +
        "    4\r\n" +
        "   3\r\n" +
        "   3\r\n" +
        "  2\r\n" +
        "  2\r\n" +
        "rr\r\n" +
        "rr\r\n",

        "            \r\n"+
        "            \r\n"+
        " Ib     bI  \r\n"+
        " Iyb   byI  \r\n"+
        " III   III  \r\n"+
        "            \r\n"+
        "   ll       \r\n"+
        "   ll       \r\n"+
        "   lllll    \r\n"+
        "   lllll    \r\n"+
        "            \r\n"+
        "            \r\n"+
        " rrrrrrrrr  \r\n"+
        " rrrrrrrrr  \r\n"+
        " rrgggggrr  \r\n"+
        " rrgggggrr  \r\n"+
        " rrrrrrrrr  \r\n"+
        " rrrrrrrrr  \r\n"+
        "            \r\n"+
        "            \r\n",

        "\r\n"+
        "\r\n"+
        " I       I\r\n"+
        " bI2I2I2Ib\r\n"+
        " ggggggggg\r\n"+
        " ggggggggg\r\n"+
        " ggggggggg\r\n"+
        " bbbbbbbbb\r\n"+
        " bIIbbbIIb\r\n"+
        " I IbbbI I\r\n"+
        "   IbbbI\r\n"+
        "    ggg\r\n"+
        "   9ggg9\r\n"+
        "   99999\r\n",

        "\r\n" +
        "\r\n" +
        "\r\n" +
        "rrrrrrrrIrr\r\n" +
        "rrrrrrrrIrr\r\n" +
        "rrrrrrrrIrr\r\n" +
        "IIIIIIIIIIr\r\n" +
        "rrrrrrrrIrr\r\n" +
        "rrrrrrrrIrr\r\n" +
        "rrrrrrrrIrr\r\n" +
        "rrrrrrrrIrr\r\n",

        "\r\n" +
        "\r\n" +
        "   owwwo \r\n" +
        "   IIIII \r\n" +
        "\r\n" +
        "  owwwwwo\r\n" +
        "  IIIIIII\r\n" +
        "\r\n" +
        " owwwwwwwo\r\n" +
        " IIIIIIIII\r\n" +
        "\r\n" +
        "  owwwwwo\r\n" +
        "  IIIIIII\r\n",

        "            \r\n" +
        "            \r\n" +
        "  IIIIIII   \r\n" +
        "        I   \r\n" +
        "  IIIIIII   \r\n" +
        "  I         \r\n" +
        "  lllllll   \r\n" +
        "  IIIIIII   \r\n" +
        "        I   \r\n" +
        "  IIIIIII   \r\n" +
        "  lllllll   \r\n" +
        "  I         \r\n" +
        "  IIIIIII   \r\n" +
        "        I   \r\n" +
        "  IIIIIII   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n"+
        "       o\r\n"+
        "       o\r\n"+
        "       o\r\n"+
        "       o\r\n"+
        "  3333333 \r\n"+
        "  3b3y3w3 \r\n"+
        "  3b3y3w3 \r\n"+
        "  3333333 \r\n"+
        "  3333333 \r\n"+
        "  3g3b3y3 \r\n"+
        "  3g3b3y3 \r\n"+
        "  3333333 \r\n"+
        "  3333333 \r\n"+
        "  3r3g3b3 \r\n"+
        "  3r3g3b3 \r\n"+
        "  3333333 \r\n",

        "            \r\n" +
        "   rrrrr    \r\n" +
        "            \r\n" +
        "rrrr r rrrr \r\n" +
        "            \r\n" +
        " oooo oooo  \r\n" +
        " o  o o  o  \r\n" +
        " o  o o  o  \r\n" +
        " o  o o  o  \r\n" +
        " o go o go  \r\n" +
        " oooo oooo  \r\n" +
        "            \r\n" +
        "     r      \r\n" +
        "            \r\n" +
        "  r     r   \r\n" +
        "  rr   rr   \r\n" +
        "   rrrrr    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "            \r\n" +
        "            \r\n" +
        "    bbb     \r\n" +
        "   bbbbb    \r\n" +
        "  bbbbbbb   \r\n" +
        "  bbbbbbb   \r\n" +
        " bbbbbbbbb  \r\n" +
        " bbbbbbbbb  \r\n" +
        " bbbbbbbbb  \r\n" +
        " bbbbbbbbb  \r\n" +
        " bbbbbbbbb  \r\n" +
        " bbbbbbbbb  \r\n" +
        "  bbbbbbb   \r\n" +
        "   bbbbb    \r\n" +
        "    bbb     \r\n" +
        "    337     \r\n" +
        "33333333333 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "            \r\n" +
        "            \r\n" +
        " IlI IlI Il \r\n" +
        " III III II \r\n" +
        "            \r\n" +
        "            \r\n" +
        "IlI IlI IlI \r\n" +
        "III III III \r\n" +
        "            \r\n" +
        "            \r\n" +
        "lI IlI IlI  \r\n" +
        "II III III  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "I IlI IlI I \r\n" +
        "I III III I \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "\r\n" +
        "I I I I I I\r\n" +
        "g y g y g y\r\n" +
        "g y g y g y\r\n" +
        "g y g y g y\r\n" +
        "g y g y g y\r\n" +
        "I I I I I I\r\n" +
        "y g y g y g\r\n" +
        "y g y g y g\r\n" +
        "y g y g y g\r\n" +
        "y g y g y g\r\n" +
        "I I I I I I\r\n",

         "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " lllllllll  \r\n" +
        " yyyyyyyyy  \r\n" +
        " rrrrrrrrr  \r\n" +
        " yyyyyyyyy  \r\n" +
        " lllllllll  \r\n" +
        " 7 7 I 7 7  \r\n" +
        " 7 7 I 7 7  \r\n" +
        " lllllllll  \r\n" +
        " yyyyyyyyy  \r\n" +
        " rrrrrrrrr  \r\n" +
        " yyyyyyyyy  \r\n" +
        " lllllllll  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",
        
        "     g\r\n"+
        " I   g   I\r\n"+
        " IrrrgrrrI\r\n"+
        " IrrrgrrrI\r\n"+
        " IrrrgrrrI\r\n"+
        " I rrgrr I\r\n"+
        " I  rgr  I\r\n"+
        "  2  g  2\r\n"+
        " I  rgr  I\r\n"+
        " I rrgrr I\r\n"+
        " IrrrgrrrI\r\n"+
        " I333g222I\r\n"+
        " I333g333I\r\n"+
        " I333g444I\r\n"+
        "     g\r\n"+
        "     g\r\n",

        "            \r\n" +
        " I       I  \r\n" +
        " IgggggggI  \r\n" +
        " ggggggggg  \r\n" +
        " IoooooooI  \r\n" +
        " lllllllll  \r\n" +
        " IlllllllI  \r\n" +
        " IoIoIoIoI  \r\n" +
        " lllllllll  \r\n" +
        " IlllllllI  \r\n" +
        " IoooooooI  \r\n" +
        " I ggggg I  \r\n" +
        " I  ggg  I  \r\n" +
        " I   g   I  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "lllllllllll \r\n" +
        "lllllllllll \r\n" +
        "lllllllllll \r\n" +
        "lllllllllll\r\n" +
        "llll      l \r\n" +
        "llll     ll \r\n" +
        "llll    lll \r\n" +
        "llll   llll \r\n" +
        "llll  llll  \r\n" +
        "llll llll   \r\n" +
        "llllllll    \r\n" +
        "lllllll     \r\n" +
        "llllll      \r\n" +
        "lllll       \r\n" +
        "llll        \r\n" +
        "lll         \r\n" +
        "ll          \r\n",

         "     I      \r\n" +
        "b   b       \r\n" +
        "b           \r\n" +
        "       b    \r\n" +
        "       I    \r\n" +
        "            \r\n" +
        "b           \r\n" +
        "            \r\n" +
        "I           \r\n" +
        "      b     \r\n" +
        "        b   \r\n" +
        "            \r\n" +
        "b    b      \r\n" +
        "         Ib \r\n" +
        "   b        \r\n" +
        " bII        \r\n" +
        "       bI b \r\n" +
        "            \r\n" +
        "       b    \r\n" +
        "b           \r\n",

        "\r\n" +
        "   ooooo\r\n" +
        "  olllllo\r\n" +
        "  olrrrlo\r\n" +
        " ollrrrllo\r\n" +
        " olrrrrrlo\r\n" +
        " olrrrrrlo \r\n" +
        "ollrrrrrllo\r\n" +
        "olrrrrrrrlo\r\n" +
        "olrrrrrrrlo \r\n" +
        "ollrrrrrllo\r\n" +
        " olrrrrrlo\r\n" +
        " olrrrrrlo\r\n" +
        " ollrrrllo \r\n" +
        "  olrrrlo\r\n" +
        "  olllllo\r\n" +
        "   ooooo\r\n" +
        "\r\n" +
        "\r\n",

        "       rggg \r\n" +
        "            \r\n" +
        "rrrrrrrrggg \r\n" +
        "rrrrrrrrggg \r\n" +
        "rr     rggg \r\n" +
        "rr          \r\n" +
        "rr     rggg \r\n" +
        "rr rrrrrggg \r\n" +
        "rr IIIIIIII \r\n" +
        "rr          \r\n" +
        "rr          \r\n" +
        "rrrrrrrr    \r\n" +
        "            \r\n" +
        "IIIIIIII    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "       bbbb\r\n" +
        "      byyr\r\n" +
        "     byr\r\n" +
        "    byyr\r\n" +
        "   byyrr\r\n" +
        " yyyyyyyr\r\n" +
        " yyyyyyyr\r\n" +
        "  byyr\r\n" +
        " byrr\r\n" +
        "byyr\r\n" +
        "yyr\r\n" +
        "yr\r\n",

        "            \r\n" +
        "            \r\n" +
        "    ll      \r\n" +
        "   lrrl     \r\n" +
        "   lrrl     \r\n" +
        "   lrrl     \r\n" +
        "    ll      \r\n" +
        "   llll     \r\n" +
        "  lllll     \r\n" +
        "  l3333     \r\n" +
        "  l3333     \r\n" +
        "  lllll     \r\n" +
        "  lllll     \r\n" +
        "    lll     \r\n" +
        "    ll      \r\n" +
        "   lll      \r\n" +
        "   lll      \r\n" +
        "    lll     \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "44444444444\r\n" +
        "\r\n" +
        "b b b   bbb\r\n" +
        "b b b   b  \r\n" +
        "bb  b   b  \r\n" +
        "bb  b   b  \r\n" +
        "b   b   bbb\r\n" +
        "b   b   b\r\n" +
        "bb  b   b\r\n" +
        "bb  b   b\r\n" +
        "b b b   b\r\n" +
        "b b bbb b   \r\n" +
        "\r\n" +
        "44444444444\r\n",

        "            \r\n" +
        "            \r\n" +
        "kkkkkkkkkkk \r\n" +
        "k         k \r\n" +
        "kkkkkkkkkkk \r\n" +
        "k         k \r\n" +
        "kkkkkkkkkkk \r\n" +
        "k    r    k \r\n" +
        "kkkkkkkkkkk \r\n" +
        "k    r    k \r\n" +
        "kkkkkkkkkkk \r\n" +
        "k         k \r\n" +
        "kkkkkkkkkkk \r\n" +
        "k         k \r\n" +
        "kkkkkkkkkkk \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "\r\n" +
        " 999999999\r\n" +
        " 9       9\r\n" +
        " 9 55y55 9\r\n" +
        " 9 5   5 9\r\n" +
        " y 5 y 5 y\r\n" +
        " 9 5   5 9\r\n" +
        " 9 55y55 9\r\n" +
        " 9       9\r\n" +
        " 999999999\r\n",

        "            \r\n" +
        "            \r\n" +
        "33333 33333 \r\n" +
        "3yyy3r3yyy3 \r\n" +
        "3yyy3r3yyy3 \r\n" +
        "3 333r333 3 \r\n" +
        "3 3rrrrr3 3 \r\n" +
        "3 3rrrrr3 3 \r\n" +
        "3 3333333 3 \r\n" +
        "3   o o   3 \r\n" +
        "3   o o   3 \r\n" +
        "3   o o   3 \r\n" +
        "3   o o   3 \r\n" +
        "33333 33333 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "yyyy999yyyy\r\n" +
        "\r\n" +
        "\r\n" +
        "9999yyy9999\r\n" +
        "\r\n" +
        "\r\n" +
        "oooo999oooo\r\n" +
        "\r\n" +
        "\r\n" +
        "9999ooo9999\r\n" +
        "\r\n" +
        "\r\n" +
        "wwww999wwww\r\n" +
        "\r\n" +
        "\r\n" +
        "9999www9999\r\n" +
        "\r\n",

        "l   I lIl l \r\n" +
        "    Il I    \r\n" +
        "    I lIl l \r\n" +
        " l  Il I    \r\n" +
        " Il I lIl l \r\n" +
        " I  Il I    \r\n" +
        " Il I lIl l \r\n" +
        " I  Il I    \r\n" +
        " Il I lIl l \r\n" +
        " I  Il I    \r\n" +
        " Il I lIl l \r\n" +
        " I l l l    \r\n" +
        " Il l l l l \r\n" +
        " IIIIIIII I \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "  g  rr\r\n" +
        "  g   rr\r\n" +
        " ygyyy rr\r\n" +
        "  gyyyy r\r\n" +
        "  g   yy\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n" +
        "  g    y\r\n",

        "            \r\n" +
        "            \r\n" +
        " o o IIIIII \r\n" +
        " o o IIIIII \r\n" +
        " o o IIIIII \r\n" +
        " o o IIIIII \r\n" +
        " o o IIIIII \r\n" +
        " o ooIIIIII \r\n" +
        "            \r\n" +
        "IIII        \r\n" +
        "IIII o o  o \r\n" +
        "IIII ooo  o \r\n" +
        "IIII o o  o \r\n" +
        "IIII o o  o \r\n" +
        "IIII o o oo \r\n" +
        "IIII        \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "rbrbrb\r\n" +
        " rbrbrb\r\n" +
        "  rbrbrb\r\n" +
        "   rbrbrb\r\n" +
        "    rbrbrb\r\n" +
        "     rbrbrb\r\n" +
        "\r\n" +
        "9r99r99r99r\r\n" +
        "\r\n" +
        "yyyyygggggg\r\n" +
        "yyyyygggggg\r\n" +
        "yyyyygggggg\r\n" +
        "yyyyygggggg\r\n" +
        "yyyyygggggg\r\n" +
        "\r\n" +
        "9r99r99r99r\r\n",

        "            \r\n" +
        "            \r\n" +
        "76543334567 \r\n" +
        "yygggIyyggg \r\n" +
        "yygggIyyggg \r\n" +
        "yygggIyyggg \r\n" +
        "yygggIyyggg \r\n" +
        "yygggIyyggg \r\n" +
        "ggyyyIggyyy \r\n" +
        "ggyyyIggyyy \r\n" +
        "ggyyyIggyyy \r\n" +
        "ggyyyIggyyy \r\n" +
        "ggyyyIggyyy \r\n" +
        "ggyyyIggyyy \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "      2y2\r\n" +
        "      2y2\r\n" +
        "  IIII2y2II\r\n" +
        "  I   2y2\r\n" +
        "  Ibbb2y2bb\r\n" +
        "  IgII2y2II\r\n" +
        "  IgI 2y2\r\n" +
        "22IgI 2y2\r\n" +
        "  IgI22y2\r\n" +
        "rrIgI 2y2\r\n" +
        "22IgIyyy2\r\n" +
        "  IgI2222\r\n" +
        "  IgI\r\n" +
        "  IgI\r\n" +
        "  IgI\r\n",

        "            \r\n" +
        "o3 wwwww 3o \r\n" +
        "33 wwwww 33 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "o3 wwwww 3o \r\n" +
        "33 wwwww 33 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "o3 wwwww 3o \r\n" +
        "33 wwwww 33 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "   33333    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "444 444 444\r\n" +
        "4r4 4r4 4r4\r\n" +
        "444 444 444\r\n" +
        "\r\n" +
        "444 444 444\r\n" +
        "4r4 4r4 4r4\r\n" +
        "444 444 444\r\n" +
        "\r\n" +
        "444 444 444\r\n" +
        "4r4 4r4 4r4\r\n" +
        "444 444 444\r\n",

        "            \r\n" +
        "            \r\n" +
        "rrr rrr rrr \r\n" +
        "rIr rIr rIr \r\n" +
        "rrr rrr rrr \r\n" +
        "            \r\n" +
        "rrr rrr rrr \r\n" +
        "rIr rIr rIr \r\n" +
        "rrr rrr rrr \r\n" +
        "            \r\n" +
        "rrr rrr rrr \r\n" +
        "rIr rIr rIr \r\n" +
        "rrr rrr rrr \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "  3333333\r\n" +
        " yywwwwwyy \r\n" +
        "owwwwwwwwwo\r\n" +
        "owwbbwbbwwo\r\n" +
        "owwbbwbbwwo\r\n" +
        "owwwgggwwwo\r\n" +
        "owwwgggwwwo\r\n" +
        "oyywwwwwyyo\r\n" +
        "orr22222rro\r\n" +
        "orr22922rro\r\n" +
        " rr22222rr\r\n",

        "            \r\n" +
        "            \r\n" +
        "   yyy      \r\n" +
        "   yIII     \r\n" +
        "   yI       \r\n" +
        "   yI       \r\n" +
        "   yI  y    \r\n" +
        "   yI  y    \r\n" +
        "   yI  y    \r\n" +
        "   yI  y    \r\n" +
        "   yI  y    \r\n" +
        "   yI  yy y \r\n" +
        "   yIyyy y  \r\n" +
        "   yIy y y  \r\n" +
        "   yIy yy y \r\n" +
        " yyyIyyyI   \r\n" +
        " IIIIIIII   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "rrrr \r\n" +
        "r   r  33\r\n" +
        "rrrr   33\r\n" +
        "rr\r\n" +
        "r r   ggg\r\n" +
        "r  r g   g\r\n" +
        "     g  \r\n" +
        "     g    \r\n" +
        "bbb  g ggg\r\n" +
        "b  b g   g\r\n" +
        "b  b g   g\r\n" +
        "bbb   ggg\r\n" +
        "b  b\r\n" +
        "b  b   33\r\n" +
        "bbb    33\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " ggggggggg  \r\n" +
        " gbbbgbbbg  \r\n" +
        " gbbbgbbbg  \r\n" +
        " gbbbgbbbg  \r\n" +
        " gbbggbbgg  \r\n" +
        " ggggggggg  \r\n" +
        "rrr     rrr \r\n" +
        "rIr     rIr \r\n" +
        "rIrrr rrrIr \r\n" +
        "rrIIr rIIrr \r\n" +
        " rIIrrrIIr  \r\n" +
        " rrrIIIrrr  \r\n" +
        "   rIIIr    \r\n" +
        "   rrrrr    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

       "\r\n" +
       "\r\n" +
       "    g g \r\n" +
       "  ggg ggg\r\n" +
       " g  g g  g\r\n" +
       " g  ggg  g\r\n" +
       " g rgygr g\r\n" +
       " ggggygggg\r\n" +
       "    yyy\r\n" +
       "    yyy\r\n" +
       "   yyyyy\r\n" +
       "   y5y5y\r\n" +
       "    \r\n" +
       "   rrrrr\r\n" +
       "  rwwwwwr\r\n" +
       "  rwwwwwr\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
         "   lllll    \r\n" +
        "   lllll    \r\n" +
        "  ww 3 ww   \r\n" +
        "  ww 3 ww   \r\n" +
        " gg  g  gg  \r\n" +
        " gg  g  gg  \r\n" +
        "rr rrrrr rr \r\n" +
        "rr rrrrr rr \r\n" +
        "yyyyyyyyyyy \r\n" +
        "yyyyyyyyyyy \r\n" +
        "33333333333 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " 222222222\r\n" +
        " 2       2\r\n" +
        " 2 99999 2 \r\n" +
        " 2     9 2\r\n" +
        " 2 99999 2\r\n" +
        " 2     9 2\r\n" +
        " 2 99999 2\r\n" +
        " 2     9 2\r\n" +
        " 2 99999 2\r\n" +
        " 2     9 2\r\n" +
        " 2 99999 2\r\n" +
        " 2       2\r\n" +
        " 222222222\r\n",

        "            \r\n" +
        " IIIgggIII  \r\n" +
        " I       I  \r\n" +
        " I ooooo I  \r\n" +
        " g oIIIo g  \r\n" +
        " g owwwo g  \r\n" +
        " g owwwo g  \r\n" +
        " g owwwo g  \r\n" +
        " g owwwo g  \r\n" +
        " g owwwo g  \r\n" +
        " g oIIIo g  \r\n" +
        " g ooooo g  \r\n" +
        " g       g  \r\n" +
        " I       I  \r\n" +
        " I       I  \r\n" +
        " IIIgggIII  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "    yor\r\n" +
        "    yor \r\n" +
        "   yooor\r\n" +
        "  yyooorr\r\n" +
        "  yyooorr\r\n" +
        "  yyooorr\r\n" +
        "  yyooorr\r\n" +
        "  yyooorr\r\n" +
        "  yyooorr\r\n" +
        "  wyyorrw\r\n" +
        "  w yor w\r\n" +
        "   w o w\r\n" +
        "   3 9 3\r\n" +
        "   3III3\r\n" +
        "    III\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " rrrrr      \r\n" +
        "   r        \r\n" +
        "   r        \r\n" +
        "   r  rrrr  \r\n" +
        "   r  r     \r\n" +
        "   r  r     \r\n" +
        "   r  r     \r\n" +
        "   r  rrr   \r\n" +
        "   r     r  \r\n" +
        "   r     r  \r\n" +
        "   r     r  \r\n" +
        "I        rI \r\n" +
        "      rrr   \r\n" +
        " lIII7IIIl  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

         "\r\n" +
        "\r\n" +
        " rrooooorr\r\n" +
        "  rrooorr\r\n" +
        "   rrorr\r\n" +
        "b   rrr   b\r\n" +
        "gb   r   bg\r\n" +
        "ggb     bgg\r\n" +
        "gggb 9 bggg\r\n" +
        "ggb     bgg\r\n" +
        "gb   r   bg\r\n" +
        "b   rrr   b\r\n" +
        "   rrorr\r\n" +
        "  rrooorr\r\n" +
        " rrooooorr\r\n" +
        "42222222224\r\n" +
        "\r\n" +
        "\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "     r      \r\n" +
        "    rrr     \r\n" +
        "   yyyyy    \r\n" +
        "  yyyyyyy   \r\n" +
        "  yyyyyyy   \r\n" +
        "  wwwwwww   \r\n" +
        "  wIlIlIw   \r\n" +
        "  wIlblIw   \r\n" +
        "  wwlIlww   \r\n" +
        "  wwlllww   \r\n" +
        "  wIlIlIw   \r\n" +
        "  wwIwIww   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "yy   g   yy\r\n" +
        "  rrrrrrr\r\n" +
        "rrrrrrrrrrr\r\n" +
        "  IIIIIII\r\n" +
        "\r\n" +
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy\r\n" +
        "IIII   IIII\r\n" +
        "   gbrbg\r\n" +
        "   gbrbg\r\n" +
        " IIIIIIIII\r\n",

        "            \r\n" +
        "  lllllll   \r\n" +
        "  lllllll   \r\n" +
        "  lI   Il   \r\n" +
        "  lI   Il   \r\n" +
        "  lI   Il   \r\n" +
        "  lI   Il   \r\n" +
        "  lI   Il   \r\n" +
        "  lIIIIIl   \r\n" +
        "  lllllll   \r\n" +
        "4555ooo5555 \r\n" +
        "  45owo55   \r\n" +
        "  45ooo55   \r\n" +
        "  4555555   \r\n" +
        "  4555555   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " I       I\r\n" +
        " bI     Ib\r\n" +
        " bgI   Igb\r\n" +
        " bgyI Iygb\r\n" +
        " bgyr5rygb\r\n" +
        " bgyr rygb\r\n" +
        " bgyr rygb\r\n" +
        " bgyr rygb\r\n" +
        " bgyr rygb\r\n" +
        " bgyr rygb\r\n" +
        " Igyr rygI\r\n" +
        "  Iyr ryI\r\n" +
        "   Ir rI\r\n" +
        "    I9I\r\n",

         "            \r\n" +
        " I       I  \r\n" +
        " bI     Ib  \r\n" +
        " bgI   Igb  \r\n" +
        " bgyI Iygb  \r\n" +
        " bgyr5rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyr rygb  \r\n" +
        " bgyI9Iygb  \r\n" +
        " bgI   Igb  \r\n" +
        " bI     Ib  \r\n" +
        " I       I  \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy\r\n" +
        " I   I   I  \r\n" +
        " r   g   b\r\n" +
        " r   g   b\r\n" +
        " r   g   b\r\n" +
        " IrgbIrgbI\r\n" +
        " r   g   b    \r\n" +
        " r   g   b    \r\n" +
        " r   g   b     \r\n" +
        " I   I   I\r\n" +
        " II III II\r\n" +
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "rrrrrrrrrrr\r\n" +
        "grg grg grg \r\n" +
        "grg grg grg \r\n" +
        "grg grg grg \r\n" +
        "grg grg grg \r\n" +
        "rrrrrrrrrrr \r\n" +
        "            \r\n" +
        "rrrrrrrrrrr \r\n" +
        "r44r33r33r7 \r\n" +
        "r44r33r33r7 \r\n" +
        "r44r33r33r7 \r\n" +
        "rrrrrrrrrrr \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "4b4     4b4\r\n" +
        "4g4 3b3 4g4\r\n" +
        "4y4 3b3 4y4\r\n" +
        "4o4 3g3 4o4\r\n" +
        "4r4 3g3 4r4\r\n" +
        "    3y3    \r\n" +
        "    3y3    \r\n" +
        "4b4 3o3 4b4\r\n" +
        "4g4 3o3 4g4\r\n" +
        "4y4 3r3 4y4\r\n" +
        "4o4 3r3 4o4\r\n" +
        "4r4     4r4\r\n",

        "    rrr     \r\n" +
        "   rrrrr    \r\n" +
        "  rrrrrrr   \r\n" +
        " lrrrrrrrl  \r\n" +
        " lorrrrrol  \r\n" +
        " lowrrrwol  \r\n" +
        " lowybywol  \r\n" +
        " lowybywol  \r\n" +
        " lowybywol  \r\n" +
        " lowybywol  \r\n" +
        " lowybywol  \r\n" +
        "  owybywo   \r\n" +
        "   wybyw    \r\n" +
        "    yby     \r\n" +
        "     b      \r\n" +
        " 777777777  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "    444\r\n" +
        "   IrrrI\r\n" +
        "r IrlllrI l\r\n" +
        "r IrlolrI l\r\n" +
        "r IrlolrI l\r\n" +
        "r IrlolrI l\r\n" +
        "r IrlolrI l\r\n" +
        "r IrlllrI l\r\n" +
        "r I4rrr4I l\r\n" +
        "r I III I l\r\n" +
        "r I  b  I l\r\n" +
        "r I  b  I l\r\n" +
        "rIII b IIIl\r\n",

        "     4      \r\n" +
        "     5      \r\n" +
        "     4      \r\n" +
        "  IIIIIIII  \r\n" +
        "  IllllllI  \r\n" +
        "  Il2222lI  \r\n" +
        "   l2gg2lI  \r\n" +
        "   l2gg2lI  \r\n" +
        "222l2gg2lI  \r\n" +
        "   l2gg2lI2 \r\n" +
        "   l2gg2lI  \r\n" +
        "   l2gg2lI  \r\n" +
        "  Il2222lI  \r\n" +
        "  IllllllI  \r\n" +
        "  IIIIIIII  \r\n" +
        "     2      \r\n" +
        "     2      \r\n" +
        "     2      \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "wowIwowIwow\r\n" +
        "owIwowIwowI\r\n" +
        "wIwowIwowIw\r\n" +
        "owowowowowo\r\n" +
        "wowIwowIwow\r\n" +
        "owIwowIwowI\r\n" +
        "wIwowIwowIw\r\n" +
        "owowowowowo\r\n" +
        "wowIwowIwow\r\n" +
        "owIwowIwowI\r\n" +
        "wIwowIwowIw\r\n" +
        "owowowowowo\r\n",

            "            \r\n" +
        "            \r\n" +
        "bogIbrbIgob \r\n" +
        "obgborIbgbI \r\n" +
        "bIgobrbogIb \r\n" +
        "obgborobgbo \r\n" +
        "bogIbrbIgob \r\n" +
        "obgborIbgbI \r\n" +
        "bIgobrbogIb \r\n" +
        "obgborobgbo \r\n" +
        "bogIbrbIgob \r\n" +
        "obgborIbgbI \r\n" +
        "bIgobrbogIb \r\n" +
        "obgborobgbo \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "   I333I    \r\n" +
        "  Il3g3lI   \r\n" +
        " Ill3g3llI  \r\n" +
        " lll4g4lll  \r\n" +
        " lll444lll  \r\n" +
        " lllllllll  \r\n" +
        " IlllllllI  \r\n" +
        "  IlllllI   \r\n" +
        "   I   I    \r\n" +
        "   Ig gI    \r\n" +
        "   II II    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "IIIIIIIIIII \r\n" +
        "Igggggggggg \r\n" +
        "Ibrrrrrrrrr \r\n" +
        "Ibbwwwwwwww \r\n" +
        "Ibbbggggggg \r\n" +
        "Ibbbbbbbbbb \r\n" +
        "Ibbbggggggg \r\n" +
        "Ibbwwwwwwww\r\n" +
        "Ibggggggggg \r\n" +
        "Irrrrrrrrrr \r\n" +
        "7777777777  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "rrrrrrrrrrr\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "r         r\r\n" +
        "           \r\n" +
        "           \r\n" +
        "           \r\n" +
        "rrrrrrrrrrr\r\n",

        "\r\n" +
        "\r\n" +
        "gyg\r\n" +
        "III gyg\r\n" +
        "    III gyg\r\n" +
        "gyg     III\r\n" +
        "III gyg\r\n" +
        "    III gyg\r\n" +
        "gyg     III\r\n" +
        "III gyg\r\n" +
        "    III gyg\r\n" +
        "        III\r\n",

        "\r\n" +
        "\r\n" +
        " rbrb9gygy\r\n" +
        " rbrb9gygy\r\n" +
        " brbI Igyb\r\n" +
        " brbI Igyb\r\n" +
        " rbIy gIbr\r\n" +
        " rbIy gIbr\r\n" +
        " bIyg ybIb\r\n" +
        " bIyg ybIb\r\n" +
        " Iygy brbI\r\n" +
        " Iygy brbI\r\n" +
        " Iwow owoI\r\n" +
        " Iwow owoI\r\n" +
        " Iwow owoI\r\n" +
        " Iwow owoI\r\n" +
        " Iwow owoI\r\n",

        "            \r\n" +
        " kkkkk      \r\n" +
        " kkkkk      \r\n" +
        "     k      \r\n" +
        "    kIII II \r\n" +
        "   kkI      \r\n" +
        "   k I      \r\n" +
        "  kk I      \r\n" +
        "  k  Ik   k \r\n" +
        " kk  Ik   k \r\n" +
        " kk  IIk k  \r\n" +
        " kkkkkIk k  \r\n" +
        " kkkkkI k   \r\n" +
        "     II k   \r\n" +
        "     I k k  \r\n" +
        "     I k k  \r\n" +
        "     Ik   k \r\n" +
        " I I Ik   k \r\n" +
        "      IIIII \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        " 666666666\r\n" +
        " 6rrrrrrr6\r\n" +
        " 666666666\r\n" +
        "\r\n" +
        "\r\n" +
        " 6666 6666\r\n" +
        " 6gg6 6gg6\r\n" +
        " 6666 6666\r\n" +
        "\r\n" +
        "\r\n" +
        "666 666 666\r\n" +
        "6b6 6b6 6b6\r\n" +
        "666 666 666\r\n",

        "gggI   Iggg \r\n" +
        "g gI   Ig g \r\n" +
        "g gr   rg g \r\n" +
        "g gI   Ig g \r\n" +
        "gggI   Iggg \r\n" +
        "IrIIIrIIIrI \r\n" +
        "   I   I    \r\n" +
        "   I   I    \r\n" +
        "   r   r    \r\n" +
        "   I   I    \r\n" +
        "   I   I    \r\n" +
        "IrIIIrIIIrI \r\n" +
        "   I   I    \r\n" +
        "   r   r    \r\n" +
        "   I   I    \r\n" +
        "IrIIIrIIIrI \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n"+
        " 7 7 7 7 7\r\n" +
        " r w b r b\r\n" +
        " 7 7 7 7 7\r\n" +
        " g r g r r\r\n" +
        " 7 7 7 7 7\r\n" +
        " o w y l g\r\n" +
        " 7 7 7 7 7\r\n" +
        " r w g w o\r\n" +
        " 7 7 7 7 7\r\n" +
        " y l o y o\r\n" +
        " 7 7 7 7 7\r\n" +
        " b l b w y\r\n" +
        " 7 7 7 7 7\r\n" +
        "\r\n",

        "     I      \r\n"+
        "     I      \r\n"+
        "IIIIIIIIIII \r\n"+
        "     I      \r\n"+
        "IIIIIIIIIII \r\n"+
        "     I      \r\n"+
        "IIIIIIIIIII \r\n"+
        "     I      \r\n"+
        "IIIIIIIIIII \r\n"+
        "     I      \r\n"+
        "IIIIIIIIIII \r\n"+
        "     I      \r\n"+
        "IIIIIIIIIII \r\n"+
        "yyyyyyyyyyy\r\n" +
        "yyyyyyyyyyy \r\n" +
        "yyyyyyyyyyy \r\n" +
        "yyyyyyyyyyy \r\n" +
        "yyyyyyyyyyy \r\n"+
        "\t\t\r\n" +
        "           \r\n",

        "\r\n" +
        "\r\n" +
        " lllloorrr\r\n" +
        " lllorrrrr\r\n" +
        " llloorrrr\r\n" +
        " llloorrrr\r\n" +
        " llloorrrr\r\n" +
        " lloooorrr\r\n" +
        " lllooorrr\r\n" +
        " lllloorrr\r\n" +
        " looooorrr\r\n" +
        " lllooorrr\r\n" +
        " llooooorr\r\n" +
        " llllooorr\r\n" +
        " lllloorrr\r\n" +
        " lloooooor\r\n" +
        " llloooorr\r\n" +
        " \r\n",

        "            \r\n" +
        "            \r\n" +
        "lllllllllll \r\n" +
        "lllllllllll \r\n" +
        "lllllllllll \r\n" +
        "lllloolllll \r\n" +
        "lllrrrrllll \r\n" +
        "llrrrrrrlll \r\n" +
        "lrrrrrrrrll \r\n" +
        "orrroorrrol \r\n" +
        "orrroorrrol \r\n" +
        "lrrrrrrrrll \r\n" +
        "llrrrrrrlll \r\n" +
        "lllrrrrllll \r\n" +
        "lllloolllll \r\n" +
        "lllllllllll \r\n" +
        "lllllllllll \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "yyyyyyyyyyy\r\n" +
        "\r\n" +
        "lll99999999\r\n" +
        "\r\n" +
        "ggggggggggg\r\n" +
        "\r\n" +
        "99999999ooo\r\n" +
        "\r\n" +
        "rrrrrrrrrrr\r\n" +
        "\r\n" +
        "lll99999999\r\n" +
        "\r\n" +
        "wwwwwwwwwww\r\n" +
        "\r\n" +
        "99999999ooo\r\n",

        "            \r\n" +
        "         gb \r\n" +
        "  b   bg gb \r\n" +
        "  bgbgbgbgb \r\n" +
        "  bgbgbgbgb \r\n" +
        "  bgbgbgbgb \r\n" +
        "  bgbgbgbg  \r\n" +
        "  bgbgbgb   \r\n" +
        "  bgbgbg    \r\n" +
        " bbgbgb     \r\n" +
        " bbgbgb     \r\n" +
        " bbgbg      \r\n" +
        " bbgbg      \r\n" +
        "  bgbg      \r\n" +
        "  bgb       \r\n" +
        " bbgb       \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "ooooooooooo\r\n" +
        "65432723456\r\n" +
        "yyyyyyyyyyy\r\n" +
        "\r\n" +
        "rrr ggg   w\r\n" +
        "r   g     w\r\n" +
        "r   g    ww\r\n" +
        "rrr g gg ww\r\n" +
        "  r g  g  w\r\n" +
        "  r g  g  w\r\n" +
        "rrr gggg  w\r\n" +
        "\r\n" +
        "yyyyyyyyyyy\r\n" +
        "65432723456\r\n" +
        "ooooooooooo\r\n",

        "            \r\n" +
        "            \r\n" +
        "65432626666 \r\n" +
        "rrwwwwwgggg \r\n" +
        "wrrwwwwgggg \r\n" +
        "wrrrwwwgggg \r\n" +
        "wwwrwwwgggg \r\n" +
        "wwwrrIggggg \r\n" +
        "wwwggrrrrrr \r\n" +
        "wwwgg rrrrr \r\n" +
        "wwggI Irrrr \r\n" +
        "wgggw rrrrr \r\n" +
        "gggww rrrrr \r\n" +
        "gggww rrrrr \r\n" +
        "65432 23456 \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "     I\r\n" +
        " o  IrI\r\n" +
        " o IgggI\r\n" +
        " oIrrrrrI\r\n" +
        " IgggggggI\r\n" +
        " 4rrrrrrrr\r\n" +
        " 4gggggggg\r\n" +
        " 4roorbbrr\r\n" +
        " 4googbbgg\r\n" +
        " 4roorbbrr\r\n" +
        " 4googgggg\r\n" +
        " 4roorrrrr\r\n" +
        " 444444444\r\n",

         "     y      \r\n" +
        "     y      \r\n" +
        "    wyw     \r\n" +
        "wwwwwywwwww \r\n" +
        "wwwwgygwwww \r\n" +
        "gggggyggggg \r\n" +
        "rrrrryrrrrr \r\n" +
        "rrrr y rrrr \r\n" +
        "     y      \r\n" +
        "     y      \r\n" +
        "yyyyyyyyyyy\r\n" +
        " I   I   I  \r\n" +
        "            \r\n" +
        "I I I I I I \r\n" +
        "            \r\n" +
        "   I   I    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",
        
        "\r\n" +
        " b b I  g \r\n" +
        " b b I  g \r\n" +
        "  b  I ggg\r\n" +
        "  b  I ggg\r\n" +
        " b b Iggggg\r\n" +
        " b b Iggggg\r\n" +
        "     2\r\n" +
        " III2I2III \r\n" +
        "     2\r\n" +
        "  rr I oooo\r\n" +
        " rrrrI o  o\r\n" +
        " rrrrI o  o\r\n" +
        " rrrrI o  o\r\n" +
        " rrrrI o  o\r\n" +
        "  rr I oooo\r\n" +
        "\r\n",

        "            \r\n" +
        " yyy I ggg  \r\n" +
        " yyy I ggg  \r\n" +
        " yyy I ggg  \r\n" +
        " yyy I ggg  \r\n" +
        " yyy I ggg  \r\n" +
        " yyy I ggg  \r\n" +
        "     I      \r\n" +
        " IIIIIIIII  \r\n" +
        "     I      \r\n" +
        " ggg I yyy  \r\n" +
        " ggg I yyy  \r\n" +
        " ggg I yyy  \r\n" +
        " ggg I yyy  \r\n" +
        "     I yyy  \r\n" +
        "IIIIII      \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        " IrI   IrI\r\n" +
        " IrI   IrI\r\n" +
        " IrI   IrI\r\n" +
        " IrI   IrI\r\n" +
        " IoI   IoI\r\n" +
        " IoI   IoI\r\n" +
        " IoI   IoI\r\n" +
        " IoI   IoI\r\n" +
        " IyI   IyI\r\n" +
        " IyyyyyyyI\r\n" +
        " IyyyyyyyI\r\n" +
        " IIIIIIIII\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " IIIIIIIII  \r\n" +
        " I       I  \r\n" +
        " Ibbbbbb I  \r\n" +
        " Iyyyyyy I  \r\n" +
        " Ibbbbbb I  \r\n" +
        " I       I  \r\n" +
        " I333333 I  \r\n" +
        " I       I  \r\n" +
        " I       I  \r\n" +
        " I       I  \r\n" +
        " I       I  \r\n" +
        "II       II \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "     r\r\n" +
        "     3\r\n" +
        "     r\r\n" +
        "     4\r\n" +
        "     r\r\n" +
        "    ror\r\n" +
        "  rroyorr\r\n" +
        "    ror\r\n" +
        "     r\r\n" +
        "     r\r\n" +
        " rrrIrIrrr\r\n" +
        "6666rrr6666\r\n" +
        "    IrI\r\n" +
        "rrrrrrrrrrr\r\n" +
        "4444I I4444\r\n" +
        "\r\n" +
        "   II II\r\n" +
        "   II II\r\n",

        "    ll      \r\n" +
        "    ll      \r\n" +
        "    ll      \r\n" +
        "    ll      \r\n" +
        "  lllllll   \r\n" +
        "  IIIIIII   \r\n" +
        "            \r\n" +
        " lllllllll  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        "  lllllll   \r\n" +
        "  IIIIIII   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "rrrIrrrIrrr\r\n" +
        "gggIgggIggg\r\n" +
        "bbbIbbbIbbb\r\n" +
        "yyyIyyyIyyy\r\n" +
        "   IrrrI\r\n" +
        "   IgggI\r\n" +
        "   IbbbI\r\n" +
        "   IyyyI\r\n" +
        "   IrrrI\r\n" +
        "   IgggI\r\n" +
        "   IbbbI\r\n" +
        "   IyyyI\r\n" +
        "   IrrrI\r\n" +
        "   IgggI\r\n" +
        "   IbbbI\r\n" +
        "999IyyyI999\r\n",

        "    Ibbb    \r\n" +
        "b   bbI     \r\n" +
        " b  bbb     \r\n" +
        "  b bIb   b \r\n" +
        "   bbbb  b  \r\n" +
        "    Ibb b   \r\n" +
        "    bbbb    \r\n" +
        "b   bbI     \r\n" +
        " b  bbb     \r\n" +
        "  b bIb   b \r\n" +
        "   bbbb  b  \r\n" +
        "    Ibb b   \r\n" +
        "    bbbb    \r\n" +
        "    bbI     \r\n" +
        "    bbb     \r\n" +
        " I IyIyI I  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "    gIr\r\n" +
        "    lIb\r\n" +
        "    yIr\r\n" +
        "    gIw\r\n" +
        "    rIl\r\n" +
        "    ggr\r\n" +
        "    bIw\r\n" +
        "    rIr\r\n" +
        "    wIo\r\n" +
        "    yIg\r\n" +
        "    lIg\r\n" +
        "    yIo\r\n" +
        "    gIl\r\n" +
        "    bIb\r\n",

        "            \r\n" +
        "            \r\n" +
        " I       I  \r\n" +
        " I3333333I  \r\n" +
        " IlllllllI  \r\n" +
        " IlllllllI  \r\n" +
        " IlllllllI  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        " I       I  \r\n" +
        " I3333333I  \r\n" +
        " IlllllllI  \r\n" +
        " IlllllllI  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        " IwwwwwwwI  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " II\r\n" +
        " oo\r\n" +
        " II   II\r\n" +
        "      ww\r\n" +
        "      II\r\n" +
        "\r\n" +
        "    II\r\n" +
        " II bb\r\n" +
        " yy II\r\n" +
        " II    II\r\n" +
        "       rr\r\n" +
        "       II\r\n" +
        "    II\r\n" +
        "    gg\r\n" +
        "    II\r\n",

        "            \r\n" +
        "   yy yy    \r\n" +
        "  gII IIg   \r\n" +
        "  gII IIg   \r\n" +
        "   yy yy    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "  y  y  y   \r\n" +
        " gIggIggIg  \r\n" +
        " gIggIggIg  \r\n" +
        "  y  y  y   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "   yy yy    \r\n" +
        "  gII IIg   \r\n" +
        "  gII IIg   \r\n" +
        "   yy yy    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        " IIII4IIII\r\n" +
        " Ioo5 5rrI\r\n" +
        " Ioo5 5rrI\r\n" +
        " Ioo5 5rrI\r\n" +
        " Ioo5 5rrI\r\n" +
        " I555 555I\r\n" +
        " 2       2\r\n" +
        " I555 555I\r\n" +
        " Irr5 5ooI\r\n" +
        " Irr5 5ooI\r\n" +
        " Irr5 5ooI\r\n" +
        " Irr5 5ooI\r\n" +
        " IIII4IIII\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "     l      \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "yyyyyyyyyyy\r\n" +
        "\r\n" +
        "oooIIIIIIII\r\n" +
        "\r\n" +
        "ggggggggggg\r\n" +
        "\r\n" +
        "IIIIIIIIooo\r\n" +
        "\r\n" +
        "rrrrrrrrrrr\r\n" +
        "\r\n" +
        "oooIIIIIIII\r\n" +
        "\r\n" +
        "wwwwwwwwwww\r\n" +
        "\r\n" +
        "IIIIIIIIooo\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "     l      \r\n" +
        "     l      \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " IIII IIII\r\n" +
        " Ir     gI\r\n" +
        " I  III  I\r\n" +
        " I I   I I\r\n" +
        " I       I\r\n" +
        " I I   I I\r\n" +
        " I  I I  I\r\n" +
        " Iy     bI\r\n" +
        " IIIIIIIII\r\n",

        "            \r\n" +
        " IIIIIIIrr  \r\n" +
        " IygygyIrr  \r\n" +
        " IgggggIrr  \r\n" +
        " Iygyggrrr  \r\n" +
        " rIIIgyrrr  \r\n" +
        " rrrrIIIII  \r\n" +
        " rrrgggyyI  \r\n" +
        " rrIggygyI  \r\n" +
        " rrIgyggyI  \r\n" +
        " rrIyyyyyI  \r\n" +
        " rrIIIIIII  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "88888888888\r\n" +
        "rrrrrrrrrrr\r\n" +
        "ooooooooooo\r\n" +
        "ggggggggggg\r\n" +
        "yyyyyyyyyyy\r\n" +
        "wwwwwwwwwww\r\n" +
        "bbbbbbbbbbb\r\n" +
        "lllllllllll\r\n" +
        "rrrrrrrrrrr\r\n" +
        "ooooooooooo\r\n" +
        "ggggggggggg\r\n" +
        "yyyyyyyyyyy\r\n" +
        "wwwwwwwwwww\r\n" +
        "IIIII IIIII\r\n",

        "            \r\n" +
        " I8888888I  \r\n" +
        " IlllllllI  \r\n" +
        " IlllllllI  \r\n" +
        " IlllllllI  \r\n" +
        " IyyyyyyyI  \r\n" +
        " IyyyyyyyI  \r\n" +
        " IyyyyyyyI  \r\n" +
        " IoooooooI  \r\n" +
        " IoooooooI  \r\n" +
        " IoooooooI  \r\n" +
        " IwwwwwwwI  \r\n" +
        " IwwwwwwwI  \r\n" +
        " IwwwwwwwI  \r\n" +
        "   IIIII    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "rrrrrrrrrrr\r\n" +
        "yIoooooooIy\r\n" +
        "yyIoooooIyy\r\n" +
        "yyyIoooIyyy\r\n" +
        "yyyyIoIyyyy\r\n" +
        "yyyyyyyyyyy\r\n" +
        "IyIyIyIyIyI\r\n" +
        "wwwwwwwwwww\r\n" +
        "99999g99999\r\n" +
        "rr  ggg  bb\r\n" +
        "rr  ggg  bb\r\n" +
        "rr  ggg  bb\r\n" +
        "rr  ggg  bb\r\n" +
        "rr  ggg  bb\r\n",

        "            \r\n" +
        "            \r\n" +
        " lll  lll l \r\n" +
        " l    l l l \r\n" +
        " lll ll l l \r\n" +
        "   l l  l l \r\n" +
        "   l l  l l \r\n" +
        " lll ll l l \r\n" +
        " l    l l l \r\n" +
        " lll ll l l \r\n" +
        "   l l  l l \r\n" +
        "   l l  l l \r\n" +
        " lll ll l l \r\n" +
        " l    l l l \r\n" +
        " lll ll l l \r\n" +
        "   l l  l l \r\n" +
        "   l l  l l \r\n" +
        " lll ll l l \r\n" +
        " l    l l l \r\n" +
        " IIIIII lll \r\n",

        "\r\n" +
        "\r\n" +
        "r         r\r\n" +
        "yr       ry\r\n" +
        "gyr     ryg\r\n" +
        "ygyr   rygy\r\n" +
        "gygyr rygyg\r\n" +
        "IIIIIrIIIII\r\n" +
        "     w\r\n" +
        "     w\r\n" +
        "     w\r\n" +
        "   I   I\r\n" +
        "  IIwbwII\r\n" +
        "  IwwbwwI\r\n" +
        "  IrrbrrI\r\n" +
        "  IIIIIII\r\n",

        "\r\n" +
        "55555555555\r\n" +
        "r\r\n" +
        "777777777I\r\n" +
        "r        I\r\n" +
        "9999999I I\r\n" +
        "r      I I\r\n" +
        "IIIIII I I\r\n" +
        "rIrIrI I I\r\n" +
        "rIrIrI I I\r\n" +
        "rIrIrI I I\r\n" +
        " I I I I I\r\n" +
        "lllllllllll\r\n" +
        "ooooooooooo\r\n" +
        "IwwIwwIwwIw\r\n",

        "\r\n" +
        "\r\n" +
        " r b y o w\r\n" +
        "  g g g g\r\n" +
        " r b 3 o w\r\n" +
        "  g g g g\r\n" +
        " r b I o w\r\n" +
        "  3 I I 3\r\n" +
        " r b I o w\r\n" +
        "  g g g g\r\n" +
        " r b 3 o w\r\n" +
        "  g g g g\r\n" +
        " r b y o w\r\n",

        "  b 3 3  3  \r\n" +
        "  b 3 3  3  \r\n" +
        "b7  b b  b  \r\n" +
        "b7  b b  b  \r\n" +
        "  b7      3 \r\n" +
        "  b7      3 \r\n" +
        "b   b 3b    \r\n" +
        "b   b 3b    \r\n" +
        "   3     b3 \r\n" +
        "   3     b3 \r\n" +
        "3b b  b3    \r\n" +
        "3b b  b3    \r\n" +
        "      3 b3b \r\n" +
        "      3 b3b \r\n" +
        "3b 3b b     \r\n" +
        "3b 3b b     \r\n" +
        "        3b  \r\n" +
        "        3b  \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " IIIIIIIII\r\n" +
        " I   r   I\r\n" +
        " I   r   I\r\n" +
        " I  ooo  I\r\n" +
        " I  ooo  I\r\n" +
        " I yyyyy I\r\n" +
        " I yyyyy I\r\n" +
        " 3rrrrrrr3\r\n" +
        " I yyyyy I\r\n" +
        " I yyyyy I\r\n" +
        " I  ooo  I\r\n" +
        " I  ooo  I\r\n" +
        " I   r   I\r\n" +
        " I   r   I\r\n" +
        " IIIIIIIII\r\n",

        "            \r\n" +
        "444444444   \r\n" +
        "4yyy4ggg4   \r\n" +
        "4y y4g g4   \r\n" +
        "4yyy4g g4   \r\n" +
        "4y  4ggg4   \r\n" +
        "4y  4ggg44  \r\n" +
        "4   4   g4  \r\n" +
        "4444444444  \r\n" +
        "4rrr4www4   \r\n" +
        "4 r 4w  4   \r\n" +
        "4 r 4www4   \r\n" +
        "4 r 4  w4   \r\n" +
        "4 r 4www4   \r\n" +
        "444444444   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "  r     g  \r\n" +
        " rww   gww \r\n" +
        " rww   gww \r\n" +
        "rw ww gw ww\r\n" +
        "rw ww gw ww\r\n" +
        "rw ww gw ww\r\n" +
        " rww   gww \r\n" +
        " rww   gww \r\n" +
        " rww   gww \r\n" +
        "rw ww gw ww\r\n" +
        "rw ww gw ww\r\n" +
        "rw ww gw ww\r\n" +
        " rww   gww \r\n" +
        " rww   gww \r\n" +
        "  r     g  \r\n",

        "            \r\n" +
        "        g   \r\n" +
        " rrw   gww  \r\n" +
        " rrw   gww  \r\n" +
        "rw wwggw ww \r\n" +
        "rw wwggw ww \r\n" +
        "rw wwggw ww \r\n" +
        " rrw   gww  \r\n" +
        "            \r\n" +
        " rrw   gww  \r\n" +
        "rw wwggw ww \r\n" +
        "rw wwggw ww \r\n" +
        "rw wwggw ww \r\n" +
        " rrw   gww  \r\n" +
        " rrw   gww  \r\n" +
        "        g   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        " bbbbbbbbb\r\n" +
        " bbbbbbbbb\r\n" +
        " lbbbbbbbl\r\n" +
        " lblbbblbl\r\n" +
        " lllllllll\r\n" +
        " lllllllll\r\n" +
        " lglllllgl\r\n" +
        " lglllllgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n" +
        " lglglglgl\r\n",

        "            \r\n" +
        " 333333333  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 377777773  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 3gggIggg3  \r\n" +
        " 333333333  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "   I   I  \r\n" +
        "   IwwwI23\r\n" +
        "   IyyyI 4\r\n" +
        "   IyyyI 5\r\n" +
        "   IyyyI 6\r\n" +
        "   IyyyI 7\r\n" +
        "   IyyyI98\r\n" +
        "   IyyyI\r\n" +
        "   IyyyI\r\n" +
        "   IyyyI\r\n" +
        "   IIIII\r\n",

        "\r\n" +
        "\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "      IrI\r\n" +
        "  IIIIIrI\r\n" +
        "  rrrrrrI\r\n" +
        "  rrrrrrI\r\n" +
        "  IIIIIII\r\n",

        " IIIIIIIII\r\n" +
        " IrrrrrrrI\r\n" +
        " IrgggggrI\r\n" +
        " IrgyyygrI\r\n" +
        " IrgggggrI\r\n" +
        " IrrrrrrrI\r\n" +
        " I9999999I\r\n" +
        "\r\n" +
        " I9999999I\r\n" +
        " IrrrrrrrI\r\n" +
        " IrgggggrI\r\n" +
        " IrgyyygrI\r\n" +
        " IrgggggrI\r\n" +
        " IrrrrrrrI\r\n" +
        " IIIIIIIII\r\n",

        "       olo  \r\n" +
        "oooooooolo  \r\n" +
        "lllllllllo  \r\n" +
        "        lo  \r\n" +
        "IIII II lo  \r\n" +
        "    I   loo \r\n" +
        " llllllllll \r\n" +
        " l    I     \r\n" +
        " l III IIII \r\n" +
        " l          \r\n" +
        "lllllllo    \r\n" +
        "lllllllo    \r\n" +
        "            \r\n" +
        "II IIIII    \r\n" +
        "  I         \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "\r\n" +
        " 333333333\r\n" +
        " 333I I333\r\n" +
        " 3y I3I y3\r\n" +
        " 33 I I 33\r\n" +
        " 3g I3I g3\r\n" +
        " 33 r r 33\r\n" +
        " 3y I3I y3\r\n" +
        " 33 I I 33\r\n" +
        " 3g I3I g3\r\n" +
        " 333I I333\r\n" +
        " 333333333\r\n",

        "o         o \r\n" +
        "      7777  \r\n" +
        " 777777  7  \r\n" +
        " 7  7 7o 7  \r\n" +
        " 7oo7 7o 7  \r\n" +
        " 7  7 7777  \r\n" +
        " 7  7 7     \r\n" +
        " 7  7 7777  \r\n" +
        " 7  7 7  7  \r\n" +
        " 7  7 7  7  \r\n" +
        " 77 777  7o \r\n" +
        "  7 7  7777 \r\n" +
        "777 7  7    \r\n" +
        "o   7777o o \r\n" +
        "77777   777 \r\n" +
        "         7  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        " IIIIIIIII\r\n" +
        " rrrrIrrrr\r\n" +
        " grrrIrrrg\r\n" +
        " ggrrIrrgg\r\n" +
        " gggrIrggg\r\n" +
        " ggggggggg\r\n" +
        " gggrIrggg\r\n" +
        " ggrrIrrgg\r\n" +
        " grrrIrrrg\r\n" +
        " rrrrIrrrr\r\n" +
        " IIIIIIIII\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " IwIwIwIwI  \r\n" +
        " IoIoIoIoI  \r\n" +
        " IyIyIyIyI  \r\n" +
        " IlIlIlIlI  \r\n" +
        " IkIkIkIkI  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        " IyyyIyyyI\r\n" +
        " IgggIgggI\r\n" +
        " IbbbIbbbI\r\n" +
        " IbbbIbbbI\r\n" +
        " IIIIIIIII\r\n" +
        "\r\n" +
        " IyyyIyyyI\r\n" +
        " IgggIgggI\r\n" +
        " IbbbIbbbI\r\n" +
        " IbbbIbbbI\r\n" +
        " IIIIIIIII\r\n",

        "            \r\n" +
        "            \r\n" +
        " IyyyIyyyI  \r\n" +
        " IgggIgggI  \r\n" +
        " IbbbIbbbI  \r\n" +
        " IbbbIbbbI  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        " IyyyIyyyI  \r\n" +
        " IgggIgggI  \r\n" +
        " IbbbIbbbI  \r\n" +
        " IbbbIbbbI  \r\n" +
        " IIIIIIIII  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "    yyy\r\n" +
        "   ybbby\r\n" +
        "  ybb6bby\r\n" +
        " ybbb6bbby\r\n" +
        " ybbb6bbby\r\n" +
        " ybbbIbbby\r\n" +
        " ybbb4bbby\r\n" +
        " ybbb4bbby\r\n" +
        "  ybb4bby\r\n" +
        "   ybbbyr\r\n" +
        "   ryyy r\r\n" +
        "  rrr  rrr\r\n",

        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "    III55I  \r\n" +
        "  55IlwllI  \r\n" +
        " 5IIIlwllI  \r\n" +
        " 5IlwlwllI  \r\n" +
        " IIlwlwl7I  \r\n" +
        " Illwlwl75  \r\n" +
        " Illwlw775  \r\n" +
        " Illwlw75   \r\n" +
        " Illwlw75   \r\n" +
        " IIIIIIII   \r\n" +
        "        I   \r\n" +
        "        I   \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "  IIIIIIII\r\n" +
        "         I\r\n" +
        "  999999 I\r\n" +
        "         I\r\n" +
        " IIIII   I\r\n" +
        " I       I\r\n" +
        " I bgbgb I\r\n" +
        " I       I\r\n" +
        " I  IIIIII\r\n" +
        " I\r\n" +
        " I 999999\r\n" +
        " I\r\n" +
        " IIIIIIII\r\n",

        "rrrrrrrrrrr \r\n" +
        "rrrIIIrIIIr \r\n" +
        "rrrrrrrrrrr \r\n" +
        "rrrorrrrrrr \r\n" +
        "rIIoIIIrIIr \r\n" +
        "rIrorrrrrIr \r\n" +
        "rrrrrrrrrrr \r\n" +
        "rIrIIIrIrIr \r\n" +
        "rIrrrrrIrIr \r\n" +
        "rIrrrrrIrIr \r\n" +
        "rrrrrrrrrrr \r\n" +
        "rIIIrIIIrIr \r\n" +
        "rrrrrrrrrIr \r\n" +
        "rrrrrrrrrIr \r\n" +
        "rrrrrrrrrrr \r\n" +
        "II III III  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n"+
        " 999999999 \r\n" +
        "         9 \r\n" +
        "  99999999  \r\n" +
        "  9\r\n" +
        "  9999999 \r\n" +
        "        9 \r\n" +
        " 9 999999  \r\n" +
        " 9 9\r\n" +
        " 9 99999  \r\n" +
        " 9     9  \r\n" +
        " 9  9999   \r\n" +
        " 9  9\r\n" +
        " 9  999   \r\n" +
        " 9    9\r\n" +
        " 999999\r\n" +
        "  \r\n",

        "            \r\n" +
        "            \r\n" +
        " IIII3IIII  \r\n" +
        " I       I  \r\n" +
        " I IIIII I  \r\n" +
        " I I   I I  \r\n" +
        " I I k I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I I I I I  \r\n" +
        " I   I   I  \r\n" +
        " I  III  I  \r\n" +
        " III   III  \r\n" +
        "   IIIII    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "9yor9yor9yo\r\n" +
        "r9yor9yor9y\r\n" +
        "or9yor9yor9\r\n" +
        "   9   9   \r\n" +
        "9   9   9  \r\n" +
        "r9yor9yor9y\r\n" +
        "or9yor9yor9\r\n" +
        "oyr9yor9yor\r\n" +
        "9yor9yor9yo\r\n" +
        "r9yor9yor9y\r\n" +
        "  9   9   9\r\n" +
        "   9   9   \r\n" +
        "9yor9yor9yo\r\n" +
        "r9yor9yor9y\r\n",

        "            \r\n" +
        "            \r\n" +
        " 4g g g g4  \r\n" +
        " 4g g g g4  \r\n" +
        " 4r rIr r4  \r\n" +
        " 4r rIr r4  \r\n" +
        "  4yr ry4   \r\n" +
        "  4yr ry4   \r\n" +
        "   4 y 4    \r\n" +
        "   4 y 4    \r\n" +
        "    444     \r\n" +
        "    444     \r\n" +
        "            \r\n" +
        "   4I7I4    \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

        "\r\n" +
        "\r\n" +
        "rrr w w  2 \r\n" +
        "rrr w w 222\r\n" +
        "r r w w 2 2\r\n" +
        "r r w w 2 2\r\n" +
        "rrr w w 2 2\r\n" +
        "rrr w w 2o2\r\n" +
        "rr  w w 2 2\r\n" +
        "rr  w w 2 2\r\n" +
        "r r w w 2 2\r\n" +
        "r r w w 2 2\r\n" +
        "r r www 222\r\n" +
        "r r www  2 \r\n",

        "            \r\n" +
        " I       I  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " kIkIkIkIk  \r\n" +
        " I       I  \r\n" +
        "            \r\n" +
        "            \r\n" +
        "            \r\n",

         "            \r\n" +
        "            \r\n" +
        " kkrrrrrkk  \r\n" +
        " kkrkkkrkk  \r\n" +
        " kkrrrrrkk  \r\n" +
        " kkrkrkkkk  \r\n" +
        " kkrkkrrkk  \r\n" +
        "     I      \r\n" +
        " kkrkkkrkk  \r\n" +
        " kkrkkkrkk  \r\n" +
        " kkrkkkrkk  \r\n" +
        " kkrkkkrkk  \r\n" +
        " kkrrrrrkk  \r\n" +
        "     I      \r\n" +
        " kkrrrrrkk  \r\n" +
        " kkrkkrrkk  \r\n" +
        " kkrkrkrkk  \r\n" +
        " kkrrkkrkk  \r\n" +
        " kkrrrrrkk  \r\n" +
        "            \r\n",

        "\r\n" +
        "kkkkkkkrygb\r\n" +
        "kkkkkkrygbk\r\n" +
        "kkkkkrygbkk\r\n" +
        "kkkkrygbkkk\r\n" +
        "\r\n" +
        "kkkkkkkrygb\r\n" +
        "kkkkkkrygbk\r\n" +
        "kkkkkrygbkk\r\n" +
        "kkkkrygbkkk\r\n" +
        "\r\n" +
        "kkkkkkkrygb\r\n" +
        "kkkkkkrygbk\r\n" +
        "kkkkkrygbkk\r\n" +
        "kkkkrygbkkk\r\n"
    };



        /// <summary>
        /// Second array of grid strings in the same "\r\n"-separated row format. Its cells are
        /// mostly uppercase letters, '?' and spaces, with lowercase "er" and "re" in one entry and
        /// tabs in others. Many entries are just "", " \r\n" or "\r\n", so a reader gets an empty
        /// or near-empty grid for them. Splitting "" on "\r\n" with string.Split gives one empty
        /// row, not zero rows. Several entries repeat word for word, for example the entry whose
        /// last two rows are "MMMMOO?PRRE" and "EEEMMMOEEE?". Others, such as "MMDDEERRCCLL?", are
        /// a single row with no line break at all.
        /// </summary>
        public static string[] aidArray = {
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n  L     L\r\n\r\nCLLLLDLLLLC\r\n",
            "            \r\n     M      \r\n     D      \r\n     D     \r\n EE  M  RR \r\n EE     RR  \r\n            \r\n            \r\n            \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            "\r\n\r\n\r\n\r\n\r\n     ?\r\n\r\nD    P E \r\nM\r\n     E\r\n   C\r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nEEEMMRRRRO\r\nDDDDDD \r\n",
            "\r\n\r\n\r\n    L L\r\n    L L\r\n  P     ?\r\n   C   C\r\n    E E\r\n    E E\r\nD         D\r\n\r\n    R R\r\n    R R\r\n",
            " \r\n",
            "\r\n\r\nD\r\n\r\n\r\nM\r\n  C\r\n    R\r\n ?\r\n   P\r\nB   R\r\n      E\r\n         L\r\n",
            "\r\n\r\n\r\nR  \r\n         ?\r\n    ?\r\n  S    E E\r\n\r\n  LLL  R   \r\n        C B\r\nR    E\r\n  D     M\r\n    D\r\n",
            " \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n     \r\n",
            " \r\n",
            "",
            "",
            "",
            " \r\n",
            "\r\n\r\n",
            " \r\n",
            "",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            "\r\n\r\n\r\n\r\n\r\n     R L  \r\n\r\n   L  M L\r\n    D   R\r\n     R L\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n\r\n B\r\n\r\n      C\r\n\r\n\r\n\r\n     P\r\n\r\n\r\n",
            " \r\n",
            "\r\n\r\n\r\n        B \r\n   C\r\n\r\n     P C\r\n\r\n     D\r\n\r\n\r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            "          ?\r\n          ?\r\n         L\r\n",
            " \r\n",
            "\r\n\r\n     M\r\n\r\n\r\n   L D  M\r\n\r\n\r\n    M    M\r\n\r\n\r\n     MO\r\n\r\n\r\n",
            "\r\n\r\n\r\n",
            " \r\n",
            "",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nCCLLLDDEERR",
            " \r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n        E\r\n\r\n\r\n    C M\r\n        E\r\n      P\r\n\r\n\r\n  M\r\n",
            " \r\n",
            "\r\n    ? ? \r\n        ?\r\n   ?     ?\r\n  ??    ? \r\n        ?\r\n      ? \r\n     ? \r\n     ? \r\n      ?\r\n       \r\n     ? \r\n \r\n     er\r\n     re\r\n \r\n",
            "\r\n\r\n\r\n\r\n\r\n   MMMMM\r\n\r\n  L O O L\r\n  L O O L\r\n  L     L\r\n   MMMMM\r\n\r\n\r\n\r\n",
            " \r\n",
            " \r\n\r\n\r\n M   M   M\r\n\r\n\r\n\r\n L   L   L\r\n\r\n\r\n\r\n ?   ?   ?\r\n\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            "       \r\n  M   D  D\r\n\r\n\r\n   P\r\n    P      \r\n   P\r\n         M\r\n\r\n\r\n\r\n  C\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n RRRRRRRR\r\n RRRRRRRR\r\n RR    RR\r\n RR    RR\r\n RRRRRRRR\r\n RRRRRRRR\r\n RRRR\r\n RRRR\r\n RR  RR\r\n RR  RR\r\n RR    RR\r\n RR    RR\r\n",
            " \r\n RRRRRRRR\r\n RRRRRRRR\r\n RR    RR\r\n RR    RR\r\n RRRRRRRR\r\n RRRRRRRR\r\n RR\r\n RR\r\n RR  \r\n RR  \r\n RR    \r\n RR    \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            "          ?\r\n          ?\r\n         L\r\n\r\n\r\n\r\n\r\n\r\n\r\n      \r\n     M\r\n\r\n    D\r\n\r\n   E\r\n   E",
            " \r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n     M\r\n\r\n\r\n   L D  M\r\n\r\n\r\n    M    M\r\n\r\n\r\n     MO\r\n\r\n\r\n",
            " \r\n",
            "LLLLDDMB \r\n",
            "\r\n",
            " \r\n",
            "\r\n\r\n  M   O   M\r\n\r\n\r\n\r\n M   O   M\r\n\r\n\r\n\r\nM   O   M\r\n\r\n\r\n\r\n   M   O   \r\n\r\n\r\n",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n\r\n LLLLLLLLL\r\n\r\n     M\r\n\r\n      \r\n\r\n     P\r\n\r\n\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n    \r\n",
            "\r\n\r\n\r\n  D  M  D\r\n",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n\r\n\r\n M   M   M\r\n\r\n\r\n\r\n L   L   L\r\n\r\n\r\n\r\n ?   ?   ?\r\n\r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            " \r\n",
            "\r\n\r\n\r\n     MD\r\n\t \r\n\t \r\n\t \r\n\r\n\r\n     MD\r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            "",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n     O\r\n\t\r\n    LML\r\n    M D\r\n    B D\r\n\r\n\r\n\r\n  EE R EE",
            " \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "",
            "MMLLLLEERRRRR \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            "MMDDEERRCCLL?",
            "",
            "SEERRE \r\n",
            "\r\n\r\nROR\r\n    RMR\r\n        RRR\r\nLLL\r\n    LLL\r\n        LLL\r\nRRE\r\n    EER\r\n        RRR\r\n\r\n\r\n",
            " \r\n",
            "",
            "BEER\r\n",
            "MMEERRDDCCL",
            " \r\n",
            "",
            " \r\n",
            "\r\n\r\n  M   O   M\r\n\r\n\r\n\r\n M   O   M\r\n\r\n\r\n\r\nM   O   M\r\n\r\n\r\n\r\n   M   O   \r\n\r\n\r\n",
            " \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "DDDDEESSCCLL",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            "",
            "LLLMDDDCRRL\r\nEERREE \r\n",
            "",
            " \r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n     \r\n\r\n",
            "",
            " \r\n",
            "",
            " \r\n\r\n B\r\n\r\n      C\r\n\r\n\r\n\r\n     P\r\n\r\n\r\n",
            "",
            " \r\n",
            "",
            " \r\n M   P D P\r\n\r\n C\r\n\r\n  L      C\r\n\r\n\r\n\r\n     M\r\n\r\n\r\n\r\n C      C\r\n\r\n         L\r\n",
            "",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "\r\nD  D  D  D  D\r\nE\r\n\r\nE\r\nCCEERR",
            " \r\n",
            "",
            " \r\n",
            "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\nMMMMOO?PRRE\r\nEEEMMMOEEE?\r\n",
            " \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "MMDDEEEE??RR \r\n",
            " \r\n",
            "",
            "MDD??LRRC \r\n",
            "LLLLLLLLLLLL",
            " \r\n",
            "",
            " \r\n",
            "",
            " \r\n",
            "MLRMLREE?",
            " \r\n",
            "O\r\n\r\n\r\n\r\nM         M\r\n \r\nD   R     D \r\n         EE \r\nE \r\n\r\nR         M\r\n\r\n",
            " \r\n   D  N  L L\r\n   \r\n   LLL\r\n\r\n\r\n\r\n\r\n\r\n    LLL\r\n    \r\n\r\n M\r\n E\r\n E\r\n R",
            "",
            " \r\n",
            "",
            " \r\n",
            "",
            "",
            "\r\n\r\n\r\n  D  M  D\r\n"
    };
    }
}
