using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Serves a fixed set of 164 text entries, numbered 0 to 163, from one byte array. Each GetStringN
/// method returns entry N, decoding it on first use and returning the cached string after that. The
/// entries sit back to back in the array, so each offset equals the previous offset plus the
/// previous length. The last entry ends exactly at the array's end.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
internal class StringTable
    {
        public static string GetString0()
        {
            // The slot read from DecodedStrings and the index passed to Decode must be the same
            // number. If they differed, the text would be stored in another entry's slot. This
            // accessor would then decode on every call, and the other entry would start returning
            // this text. A null slot means the entry is not yet decoded. Decode never stores null,
            // so a slot once filled is never decoded again. Two threads calling at the same moment
            // may both decode, but both store equal text, so the only cost is duplicate work.
            // Callers should not rely on receiving the same string instance.
            return StringTable.DecodedStrings[0] ?? StringTable.Decode(0, 0, 0x1f);
        }

        public static string GetString1()
        {
            // Offset 0x1f (31) is where entry 0 ends, 0 plus its length 0x1f. Likewise entry 2
            // starts at 60, which is 31 plus this length 0x1d (29).
            return StringTable.DecodedStrings[1] ?? StringTable.Decode(1, 0x1f, 0x1d);
        }

        public static string GetString2()
        {
            return StringTable.DecodedStrings[2] ?? StringTable.Decode(2, 60, 0x2a);
        }

        public static string GetString3()
        {
            return StringTable.DecodedStrings[3] ?? StringTable.Decode(3, 0x66, 0x15);
        }

        public static string GetString4()
        {
            return StringTable.DecodedStrings[4] ?? StringTable.Decode(4, 0x7b, 14);
        }

        public static string GetString5()
        {
            return StringTable.DecodedStrings[5] ?? StringTable.Decode(5, 0x89, 9);
        }

        public static string GetString6()
        {
            return StringTable.DecodedStrings[6] ?? StringTable.Decode(6, 0x92, 14);
        }

        public static string GetString7()
        {
            return StringTable.DecodedStrings[7] ?? StringTable.Decode(7, 160, 0x15);
        }

        public static string GetString8()
        {
            return StringTable.DecodedStrings[8] ?? StringTable.Decode(8, 0xb5, 10);
        }

        public static string GetString9()
        {
            return StringTable.DecodedStrings[9] ?? StringTable.Decode(9, 0xbf, 12);
        }

        public static string GetString10()
        {
            return StringTable.DecodedStrings[10] ?? StringTable.Decode(10, 0xcb, 0x11);
        }

        public static string GetString11()
        {
            return StringTable.DecodedStrings[11] ?? StringTable.Decode(11, 220, 15);
        }

        public static string GetString12()
        {
            return StringTable.DecodedStrings[12] ?? StringTable.Decode(12, 0xeb, 0x13);
        }

        public static string GetString13()
        {
            return StringTable.DecodedStrings[13] ?? StringTable.Decode(13, 0xfe, 13);
        }

        public static string GetString14()
        {
            return StringTable.DecodedStrings[14] ?? StringTable.Decode(14, 0x10b, 9);
        }

        public static string GetString15()
        {
            return StringTable.DecodedStrings[15] ?? StringTable.Decode(15, 0x114, 9);
        }

        public static string GetString16()
        {
            // Some indices are written in hexadecimal and some in decimal. Here 0x10 is 16,
            // matching the method number, and only the numeric value matters for the slot.
            return StringTable.DecodedStrings[0x10] ?? StringTable.Decode(0x10, 0x11d, 5);
        }

        public static string GetString17()
        {
            return StringTable.DecodedStrings[0x11] ?? StringTable.Decode(0x11, 290, 11);
        }

        public static string GetString18()
        {
            return StringTable.DecodedStrings[0x12] ?? StringTable.Decode(0x12, 0x12d, 5);
        }

        public static string GetString19()
        {
            return StringTable.DecodedStrings[0x13] ?? StringTable.Decode(0x13, 0x132, 5);
        }

        public static string GetString20()
        {
            return StringTable.DecodedStrings[20] ?? StringTable.Decode(20, 0x137, 5);
        }

        public static string GetString21()
        {
            return StringTable.DecodedStrings[0x15] ?? StringTable.Decode(0x15, 0x13c, 7);
        }

        public static string GetString22()
        {
            return StringTable.DecodedStrings[0x16] ?? StringTable.Decode(0x16, 0x143, 9);
        }

        public static string GetString23()
        {
            // This is the longest entry, 744 bytes starting at 0x14c (332), so the next entry
            // begins at 332 + 744 = 1076.
            return StringTable.DecodedStrings[0x17] ?? StringTable.Decode(0x17, 0x14c, 744);
        }

        public static string GetString24()
        {
            return StringTable.DecodedStrings[0x18] ?? StringTable.Decode(0x18, 1076, 0x13);
        }

        public static string GetString25()
        {
            return StringTable.DecodedStrings[0x19] ?? StringTable.Decode(0x19, 1095, 0x1f);
        }

        public static string GetString26()
        {
            return StringTable.DecodedStrings[0x1a] ?? StringTable.Decode(0x1a, 1126, 0x10);
        }

        public static string GetString27()
        {
            return StringTable.DecodedStrings[0x1b] ?? StringTable.Decode(0x1b, 1142, 20);
        }

        public static string GetString28()
        {
            return StringTable.DecodedStrings[0x1c] ?? StringTable.Decode(0x1c, 1162, 13);
        }

        public static string GetString29()
        {
            return StringTable.DecodedStrings[0x1d] ?? StringTable.Decode(0x1d, 1175, 9);
        }

        public static string GetString30()
        {
            return StringTable.DecodedStrings[0x1e] ?? StringTable.Decode(0x1e, 1184, 0x40);
        }

        public static string GetString31()
        {
            return StringTable.DecodedStrings[0x1f] ?? StringTable.Decode(0x1f, 1248, 10);
        }

        public static string GetString32()
        {
            return StringTable.DecodedStrings[0x20] ?? StringTable.Decode(0x20, 1258, 0x19);
        }

        public static string GetString33()
        {
            return StringTable.DecodedStrings[0x21] ?? StringTable.Decode(0x21, 1283, 0x27);
        }

        public static string GetString34()
        {
            return StringTable.DecodedStrings[0x22] ?? StringTable.Decode(0x22, 1322, 0x27);
        }

        public static string GetString35()
        {
            return StringTable.DecodedStrings[0x23] ?? StringTable.Decode(0x23, 1361, 0x29);
        }

        public static string GetString36()
        {
            return StringTable.DecodedStrings[0x24] ?? StringTable.Decode(0x24, 1402, 0x29);
        }

        public static string GetString37()
        {
            return StringTable.DecodedStrings[0x25] ?? StringTable.Decode(0x25, 1443, 0x35);
        }

        public static string GetString38()
        {
            return StringTable.DecodedStrings[0x26] ?? StringTable.Decode(0x26, 1496, 0x55);
        }

        public static string GetString39()
        {
            return StringTable.DecodedStrings[0x27] ?? StringTable.Decode(0x27, 1581, 4);
        }

        public static string GetString40()
        {
            return StringTable.DecodedStrings[40] ?? StringTable.Decode(40, 1585, 1);
        }

        public static string GetString41()
        {
            return StringTable.DecodedStrings[0x29] ?? StringTable.Decode(0x29, 1586, 0x12);
        }

        public static string GetString42()
        {
            return StringTable.DecodedStrings[0x2a] ?? StringTable.Decode(0x2a, 1604, 4);
        }

        public static string GetString43()
        {
            return StringTable.DecodedStrings[0x2b] ?? StringTable.Decode(0x2b, 1608, 11);
        }

        public static string GetString44()
        {
            return StringTable.DecodedStrings[0x2c] ?? StringTable.Decode(0x2c, 1619, 0x11);
        }

        public static string GetString45()
        {
            return StringTable.DecodedStrings[0x2d] ?? StringTable.Decode(0x2d, 1636, 0x11);
        }

        public static string GetString46()
        {
            return StringTable.DecodedStrings[0x2e] ?? StringTable.Decode(0x2e, 1653, 3);
        }

        public static string GetString47()
        {
            return StringTable.DecodedStrings[0x2f] ?? StringTable.Decode(0x2f, 1656, 8);
        }

        public static string GetString48()
        {
            return StringTable.DecodedStrings[0x30] ?? StringTable.Decode(0x30, 1664, 7);
        }

        public static string GetString49()
        {
            return StringTable.DecodedStrings[0x31] ?? StringTable.Decode(0x31, 1671, 14);
        }

        public static string GetString50()
        {
            return StringTable.DecodedStrings[50] ?? StringTable.Decode(50, 1685, 0x11);
        }

        public static string GetString51()
        {
            return StringTable.DecodedStrings[0x33] ?? StringTable.Decode(0x33, 1702, 15);
        }

        public static string GetString52()
        {
            return StringTable.DecodedStrings[0x34] ?? StringTable.Decode(0x34, 1717, 15);
        }

        public static string GetString53()
        {
            return StringTable.DecodedStrings[0x35] ?? StringTable.Decode(0x35, 1732, 7);
        }

        public static string GetString54()
        {
            return StringTable.DecodedStrings[0x36] ?? StringTable.Decode(0x36, 1739, 0x51);
        }

        public static string GetString55()
        {
            // Entry 55 spans 0x20e (526) bytes, from 1820 through 2345, so entry 56 begins at
            // 2346.
            return StringTable.DecodedStrings[0x37] ?? StringTable.Decode(0x37, 1820, 0x20e);
        }

        public static string GetString56()
        {
            return StringTable.DecodedStrings[0x38] ?? StringTable.Decode(0x38, 2346, 0x18);
        }

        public static string GetString57()
        {
            return StringTable.DecodedStrings[0x39] ?? StringTable.Decode(0x39, 2370, 6);
        }

        public static string GetString58()
        {
            return StringTable.DecodedStrings[0x3a] ?? StringTable.Decode(0x3a, 2376, 0x15);
        }

        public static string GetString59()
        {
            return StringTable.DecodedStrings[0x3b] ?? StringTable.Decode(0x3b, 2397, 8);
        }

        public static string GetString60()
        {
            return StringTable.DecodedStrings[60] ?? StringTable.Decode(60, 2405, 0x85);
        }

        public static string GetString61()
        {
            return StringTable.DecodedStrings[0x3d] ?? StringTable.Decode(0x3d, 2538, 8);
        }

        public static string GetString62()
        {
            return StringTable.DecodedStrings[0x3e] ?? StringTable.Decode(0x3e, 2546, 9);
        }

        public static string GetString63()
        {
            return StringTable.DecodedStrings[0x3f] ?? StringTable.Decode(0x3f, 2555, 8);
        }

        public static string GetString64()
        {
            return StringTable.DecodedStrings[0x40] ?? StringTable.Decode(0x40, 2563, 11);
        }

        public static string GetString65()
        {
            return StringTable.DecodedStrings[0x41] ?? StringTable.Decode(0x41, 2574, 0x40);
        }

        public static string GetString66()
        {
            return StringTable.DecodedStrings[0x42] ?? StringTable.Decode(0x42, 2638, 0x12);
        }

        public static string GetString67()
        {
            return StringTable.DecodedStrings[67] ?? StringTable.Decode(67, 2656, 27);
        }

        public static string GetString68()
        {
            return StringTable.DecodedStrings[68] ?? StringTable.Decode(68, 2683, 18);
        }

        public static string GetString69()
        {
            return StringTable.DecodedStrings[69] ?? StringTable.Decode(69, 2701, 12);
        }

        public static string GetString70()
        {
            return StringTable.DecodedStrings[70] ?? StringTable.Decode(70, 2713, 15);
        }

        public static string GetString71()
        {
            return StringTable.DecodedStrings[71] ?? StringTable.Decode(71, 2728, 5);
        }

        public static string GetString72()
        {
            return StringTable.DecodedStrings[72] ?? StringTable.Decode(72, 2733, 8);
        }

        public static string GetString73()
        {
            return StringTable.DecodedStrings[73] ?? StringTable.Decode(73, 2741, 16);
        }

        public static string GetString74()
        {
            return StringTable.DecodedStrings[74] ?? StringTable.Decode(74, 2757, 5);
        }

        public static string GetString75()
        {
            return StringTable.DecodedStrings[75] ?? StringTable.Decode(75, 2762, 11);
        }

        public static string GetString76()
        {
            return StringTable.DecodedStrings[76] ?? StringTable.Decode(76, 2773, 17);
        }

        public static string GetString77()
        {
            // Entry 77 has length zero. It reads no bytes and leaves the running offset at 2790,
            // where entry 78 then starts. Two entries may share an offset only when the first one
            // has length zero.
            return StringTable.DecodedStrings[77] ?? StringTable.Decode(77, 2790, 0);
        }

        public static string GetString78()
        {
            return StringTable.DecodedStrings[78] ?? StringTable.Decode(78, 2790, 9);
        }

        public static string GetString79()
        {
            return StringTable.DecodedStrings[79] ?? StringTable.Decode(79, 2799, 13);
        }

        public static string GetString80()
        {
            return StringTable.DecodedStrings[80] ?? StringTable.Decode(80, 2812, 5);
        }

        public static string GetString81()
        {
            return StringTable.DecodedStrings[81] ?? StringTable.Decode(81, 2817, 15);
        }

        public static string GetString82()
        {
            return StringTable.DecodedStrings[82] ?? StringTable.Decode(82, 2832, 15);
        }

        public static string GetString83()
        {
            return StringTable.DecodedStrings[83] ?? StringTable.Decode(83, 2847, 17);
        }

        public static string GetString84()
        {
            return StringTable.DecodedStrings[84] ?? StringTable.Decode(84, 2864, 9);
        }

        public static string GetString85()
        {
            return StringTable.DecodedStrings[85] ?? StringTable.Decode(85, 2873, 9);
        }

        public static string GetString86()
        {
            return StringTable.DecodedStrings[86] ?? StringTable.Decode(86, 2882, 11);
        }

        public static string GetString87()
        {
            return StringTable.DecodedStrings[87] ?? StringTable.Decode(87, 2893, 24);
        }

        public static string GetString88()
        {
            return StringTable.DecodedStrings[88] ?? StringTable.Decode(88, 2917, 4);
        }

        public static string GetString89()
        {
            return StringTable.DecodedStrings[89] ?? StringTable.Decode(89, 2921, 15);
        }

        public static string GetString90()
        {
            return StringTable.DecodedStrings[90] ?? StringTable.Decode(90, 2936, 9);
        }

        public static string GetString91()
        {
            return StringTable.DecodedStrings[91] ?? StringTable.Decode(91, 2945, 13);
        }

        public static string GetString92()
        {
            return StringTable.DecodedStrings[92] ?? StringTable.Decode(92, 2958, 35);
        }

        public static string GetString93()
        {
            return StringTable.DecodedStrings[93] ?? StringTable.Decode(93, 2993, 9);
        }

        public static string GetString94()
        {
            return StringTable.DecodedStrings[94] ?? StringTable.Decode(94, 3002, 13);
        }

        public static string GetString95()
        {
            return StringTable.DecodedStrings[95] ?? StringTable.Decode(95, 3015, 10);
        }

        public static string GetString96()
        {
            return StringTable.DecodedStrings[96] ?? StringTable.Decode(96, 3025, 10);
        }

        public static string GetString97()
        {
            return StringTable.DecodedStrings[97] ?? StringTable.Decode(97, 3035, 11);
        }

        public static string GetString98()
        {
            return StringTable.DecodedStrings[98] ?? StringTable.Decode(98, 3046, 10);
        }

        public static string GetString99()
        {
            return StringTable.DecodedStrings[99] ?? StringTable.Decode(99, 3056, 14);
        }

        public static string GetString100()
        {
            // Entries 100 to 109 are one byte each, at offsets 3070 to 3079. After unmasking, a
            // lone byte decodes to its own character only when it is below 0x80. Any other lone
            // byte becomes U+FFFD.
            return StringTable.DecodedStrings[100] ?? StringTable.Decode(100, 3070, 1);
        }

        public static string GetString101()
        {
            return StringTable.DecodedStrings[101] ?? StringTable.Decode(101, 3071, 1);
        }

        public static string GetString102()
        {
            return StringTable.DecodedStrings[102] ?? StringTable.Decode(102, 3072, 1);
        }

        public static string GetString103()
        {
            return StringTable.DecodedStrings[103] ?? StringTable.Decode(103, 3073, 1);
        }

        public static string GetString104()
        {
            return StringTable.DecodedStrings[104] ?? StringTable.Decode(104, 3074, 1);
        }

        public static string GetString105()
        {
            return StringTable.DecodedStrings[105] ?? StringTable.Decode(105, 3075, 1);
        }

        public static string GetString106()
        {
            return StringTable.DecodedStrings[106] ?? StringTable.Decode(106, 3076, 1);
        }

        public static string GetString107()
        {
            return StringTable.DecodedStrings[107] ?? StringTable.Decode(107, 3077, 1);
        }

        public static string GetString108()
        {
            return StringTable.DecodedStrings[108] ?? StringTable.Decode(108, 3078, 1);
        }

        public static string GetString109()
        {
            return StringTable.DecodedStrings[109] ?? StringTable.Decode(109, 3079, 1);
        }

        public static string GetString110()
        {
            return StringTable.DecodedStrings[110] ?? StringTable.Decode(110, 3080, 5);
        }

        public static string GetString111()
        {
            return StringTable.DecodedStrings[111] ?? StringTable.Decode(111, 3085, 12);
        }

        public static string GetString112()
        {
            return StringTable.DecodedStrings[112] ?? StringTable.Decode(112, 3097, 22);
        }

        public static string GetString113()
        {
            return StringTable.DecodedStrings[113] ?? StringTable.Decode(113, 3119, 26);
        }

        public static string GetString114()
        {
            return StringTable.DecodedStrings[114] ?? StringTable.Decode(114, 3145, 54);
        }

        public static string GetString115()
        {
            return StringTable.DecodedStrings[115] ?? StringTable.Decode(115, 3199, 8);
        }

        public static string GetString116()
        {
            return StringTable.DecodedStrings[116] ?? StringTable.Decode(116, 3207, 20);
        }

        public static string GetString117()
        {
            return StringTable.DecodedStrings[117] ?? StringTable.Decode(117, 3227, 3);
        }

        public static string GetString118()
        {
            return StringTable.DecodedStrings[118] ?? StringTable.Decode(118, 3230, 2);
        }

        public static string GetString119()
        {
            return StringTable.DecodedStrings[119] ?? StringTable.Decode(119, 3232, 2);
        }

        public static string GetString120()
        {
            return StringTable.DecodedStrings[120] ?? StringTable.Decode(120, 3234, 2);
        }

        public static string GetString121()
        {
            return StringTable.DecodedStrings[121] ?? StringTable.Decode(121, 3236, 1);
        }

        public static string GetString122()
        {
            return StringTable.DecodedStrings[122] ?? StringTable.Decode(122, 3237, 4);
        }

        public static string GetString123()
        {
            return StringTable.DecodedStrings[123] ?? StringTable.Decode(123, 3241, 1);
        }

        public static string GetString124()
        {
            return StringTable.DecodedStrings[124] ?? StringTable.Decode(124, 3242, 10);
        }

        public static string GetString125()
        {
            return StringTable.DecodedStrings[125] ?? StringTable.Decode(125, 3252, 24);
        }

        public static string GetString126()
        {
            return StringTable.DecodedStrings[126] ?? StringTable.Decode(126, 3276, 30);
        }

        public static string GetString127()
        {
            return StringTable.DecodedStrings[127] ?? StringTable.Decode(127, 3306, 91);
        }

        public static string GetString128()
        {
            return StringTable.DecodedStrings[128] ?? StringTable.Decode(128, 3397, 25);
        }

        public static string GetString129()
        {
            // Entry 129 is 264 bytes long, from 3422 through 3685, so entry 130 starts at 3686.
            return StringTable.DecodedStrings[129] ?? StringTable.Decode(129, 3422, 264);
        }

        public static string GetString130()
        {
            return StringTable.DecodedStrings[130] ?? StringTable.Decode(130, 3686, 23);
        }

        public static string GetString131()
        {
            return StringTable.DecodedStrings[131] ?? StringTable.Decode(131, 3709, 15);
        }

        public static string GetString132()
        {
            return StringTable.DecodedStrings[132] ?? StringTable.Decode(132, 3724, 13);
        }

        public static string GetString133()
        {
            return StringTable.DecodedStrings[133] ?? StringTable.Decode(133, 3737, 12);
        }

        public static string GetString134()
        {
            return StringTable.DecodedStrings[134] ?? StringTable.Decode(134, 3749, 21);
        }

        public static string GetString135()
        {
            return StringTable.DecodedStrings[135] ?? StringTable.Decode(135, 3770, 10);
        }

        public static string GetString136()
        {
            return StringTable.DecodedStrings[136] ?? StringTable.Decode(136, 3780, 46);
        }

        public static string GetString137()
        {
            return StringTable.DecodedStrings[137] ?? StringTable.Decode(137, 3826, 7);
        }

        public static string GetString138()
        {
            return StringTable.DecodedStrings[138] ?? StringTable.Decode(138, 3833, 10);
        }

        public static string GetString139()
        {
            return StringTable.DecodedStrings[139] ?? StringTable.Decode(139, 3843, 144);
        }

        public static string GetString140()
        {
            return StringTable.DecodedStrings[140] ?? StringTable.Decode(140, 3987, 11);
        }

        public static string GetString141()
        {
            return StringTable.DecodedStrings[141] ?? StringTable.Decode(141, 3998, 22);
        }

        public static string GetString142()
        {
            return StringTable.DecodedStrings[142] ?? StringTable.Decode(142, 4020, 22);
        }

        public static string GetString143()
        {
            return StringTable.DecodedStrings[143] ?? StringTable.Decode(143, 4042, 7);
        }

        public static string GetString144()
        {
            return StringTable.DecodedStrings[144] ?? StringTable.Decode(144, 4049, 7);
        }

        public static string GetString145()
        {
            return StringTable.DecodedStrings[145] ?? StringTable.Decode(145, 4056, 65);
        }

        public static string GetString146()
        {
            return StringTable.DecodedStrings[146] ?? StringTable.Decode(146, 4121, 24);
        }

        public static string GetString147()
        {
            return StringTable.DecodedStrings[147] ?? StringTable.Decode(147, 4145, 24);
        }

        public static string GetString148()
        {
            return StringTable.DecodedStrings[148] ?? StringTable.Decode(148, 4169, 64);
        }

        public static string GetString149()
        {
            return StringTable.DecodedStrings[149] ?? StringTable.Decode(149, 4233, 6);
        }

        public static string GetString150()
        {
            return StringTable.DecodedStrings[150] ?? StringTable.Decode(150, 4239, 28);
        }

        public static string GetString151()
        {
            return StringTable.DecodedStrings[151] ?? StringTable.Decode(151, 4267, 28);
        }

        public static string GetString152()
        {
            return StringTable.DecodedStrings[152] ?? StringTable.Decode(152, 4295, 33);
        }

        public static string GetString153()
        {
            return StringTable.DecodedStrings[153] ?? StringTable.Decode(153, 4328, 35);
        }

        public static string GetString154()
        {
            return StringTable.DecodedStrings[154] ?? StringTable.Decode(154, 4363, 15);
        }

        public static string GetString155()
        {
            return StringTable.DecodedStrings[155] ?? StringTable.Decode(155, 4378, 19);
        }

        public static string GetString156()
        {
            return StringTable.DecodedStrings[156] ?? StringTable.Decode(156, 4397, 21);
        }

        public static string GetString157()
        {
            return StringTable.DecodedStrings[157] ?? StringTable.Decode(157, 4418, 15);
        }

        public static string GetString158()
        {
            return StringTable.DecodedStrings[158] ?? StringTable.Decode(158, 4433, 24);
        }

        public static string GetString159()
        {
            return StringTable.DecodedStrings[159] ?? StringTable.Decode(159, 4457, 1);
        }

        public static string GetString160()
        {
            return StringTable.DecodedStrings[160] ?? StringTable.Decode(160, 4458, 27);
        }

        public static string GetString161()
        {
            return StringTable.DecodedStrings[161] ?? StringTable.Decode(161, 4485, 25);
        }

        public static string GetString162()
        {
            return StringTable.DecodedStrings[162] ?? StringTable.Decode(162, 4510, 17);
        }

        public static string GetString163()
        {
            // Last entry. 4527 + 16 = 4543, which is exactly the length of EncodedBytes, so
            // nothing follows it. Any offset plus length beyond 4543 makes Decode throw.
            return StringTable.DecodedStrings[163] ?? StringTable.Decode(163, 4527, 16);
        }

        /// <summary>
        /// The runtime runs this once, before any accessor or field of this class is used, so both
        /// arrays are ready before the first GetStringN call. The cache is filled only by the
        /// accessors, never here.
        /// </summary>
        static StringTable()
        {
            // Sized to the number of accessors, 0 through 163, and a slot index of 164 or more
            // would throw IndexOutOfRangeException. Every slot starts as null, which the accessors
            // read as not yet decoded.
            StringTable.DecodedStrings = new string[164];
            // The stored bytes are masked, and the loop below unmasks them in place. There are
            // 4543 bytes in all, forming every entry concatenated in index order. Appending a new
            // entry means adding its masked bytes at the end, encoded with the mask of each byte's
            // final position.
            StringTable.EncodedBytes = new byte[] { 
                236, 194, 218, 204, 204, 198, 222, 201, 229, 214, 193, 211, 194, 206, 197, 203, 
                254, 222, 222, 216, 203, 211, 200, 244, 220, 192, 196, 208, 216, 212, 209, 243, 
                227, 249, 237, 235, 231, 253, 232, 222, 231, 241, 246, 228, 244, 195, 225, 227, 
                251, 238, 244, 237, 215, 241, 239, 233, 243, 253, 243, 244, 182, 228, 241, 231, 
                156, 130, 139, 140, 206, 129, 131, 153, 194, 145, 149, 143, 136, 142, 138, 130, 
                212, 219, 171, 141, 159, 141, 136, 148, 156, 148, 208, 133, 158, 146, 212, 134, 
                175, 185, 190, 160, 173, 170, 236, 142, 170, 166, 163, 170, 149, 162, 182, 179, 
                179, 184, 189, 249, 155, 173, 174, 178, 160, 233, 240, 145, 130, 133, 149, 155, 
                121, 106, 107, 125, 103, 96, 98, 100, 102, 99, 114, 100, 114, 102, 109, 105, 
                115, 127, 120, 107, 123, 124, 121, 116, 98, 103, 126, 100, 123, 117, 113, 103, 
                74, 95, 90, 72, 64, 92, 77, 78, 86, 74, 79, 79, 82, 78, 73, 64, 
                73, 79, 89, 84, 78, 95, 79, 92, 94, 86, 67, 88, 88, 81, 91, 85, 
                57, 42, 36, 44, 61, 46, 33, 34, 55, 45, 52, 33, 53, 34, 54, 51, 
                51, 56, 61, 45, 63, 39, 61, 48, 61, 38, 62, 37, 54, 36, 53, 57, 
                15, 24, 28, 8, 22, 14, 1, 2, 23, 13, 20, 1, 4, 14, 8, 9, 
                30, 18, 11, 26, 17, 10, 18, 9, 19, 30, 31, 4, 24, 3, 20, 26, 
                254, 227, 237, 251, 237, 231, 237, 255, 229, 230, 243, 225, 239, 244, 247, 224, 
                244, 255, 253, 253, 254, 246, 239, 235, 253, 250, 244, 244, 242, 247, 231, 252, 
                205, 197, 200, 219, 235, 232, 229, 254, 246, 230, 242, 200, 226, 199, 197, 200, 
                206, 218, 216, 216, 211, 203, 222, 221, 211, 222, 196, 210, 214, 212, 216, 220, 
                175, 165, 188, 169, 170, 128, 130, 138, 142, 134, 169, 133, 175, 169, 183, 160, 
                168, 175, 216, 144, 144, 139, 147, 221, 161, 167, 191, 163, 179, 163, 166, 180, 
                132, 152, 137, 138, 154, 134, 131, 131, 226, 235, 205, 203, 230, 231, 228, 229, 
                250, 251, 248, 249, 254, 255, 252, 253, 242, 243, 240, 241, 246, 247, 244, 245, 
                126, 121, 105, 103, 125, 110, 111, 121, 107, 108, 110, 104, 98, 11, 41, 47, 
                26, 27, 24, 25, 30, 31, 28, 29, 18, 19, 16, 17, 22, 23, 20, 21, 
                42, 43, 40, 41, 92, 74, 88, 76, 75, 79, 73, 69, 42, 10, 14, 37, 
                58, 59, 56, 57, 62, 63, 60, 61, 50, 51, 48, 49, 54, 55, 52, 53, 
                74, 75, 72, 59, 43, 44, 41, 36, 50, 55, 46, 52, 43, 37, 33, 55, 
                86, 118, 114, 89, 94, 95, 92, 93, 82, 83, 80, 81, 86, 87, 84, 85, 
                106, 107, 104, 105, 110, 111, 108, 25, 16, 2, 14, 18, 7, 4, 16, 12, 
                21, 21, 12, 16, 19, 26, 15, 9, 19, 30, 0, 125, 91, 93, 116, 117, 
                138, 139, 136, 137, 142, 143, 140, 141, 130, 131, 128, 129, 134, 135, 132, 133, 
                154, 155, 235, 248, 242, 250, 239, 244, 252, 245, 255, 157, 187, 189, 148, 149, 
                170, 171, 168, 169, 174, 175, 172, 173, 162, 163, 160, 161, 166, 167, 164, 165, 
                186, 187, 203, 216, 210, 218, 207, 220, 223, 220, 197, 223, 194, 187, 153, 159, 
                202, 203, 200, 201, 206, 207, 204, 205, 194, 195, 192, 193, 198, 199, 196, 197, 
                218, 219, 216, 217, 173, 186, 174, 171, 187, 176, 181, 165, 183, 175, 181, 184, 
                133, 158, 134, 157, 226, 194, 198, 237, 226, 227, 224, 225, 230, 231, 228, 229, 
                250, 251, 248, 249, 254, 255, 252, 253, 242, 243, 240, 130, 151, 155, 145, 134, 
                126, 106, 112, 104, 99, 96, 121, 99, 118, 15, 45, 43, 6, 7, 4, 5, 
                26, 27, 24, 25, 30, 31, 28, 29, 18, 19, 16, 17, 22, 23, 20, 21, 
                72, 66, 68, 69, 74, 70, 95, 78, 77, 86, 78, 85, 71, 74, 75, 80, 
                84, 79, 52, 20, 20, 63, 60, 61, 50, 51, 48, 49, 54, 55, 52, 53, 
                74, 75, 72, 73, 78, 79, 76, 77, 66, 44, 52, 41, 35, 53, 39, 45, 
                59, 41, 63, 60, 45, 83, 113, 119, 82, 83, 80, 81, 86, 87, 84, 85, 
                106, 107, 104, 105, 110, 111, 108, 109, 98, 99, 96, 97, 15, 20, 23, 0, 
                20, 31, 29, 29, 114, 82, 86, 125, 114, 115, 112, 113, 118, 119, 116, 117, 
                138, 139, 136, 137, 142, 143, 140, 141, 130, 131, 128, 232, 245, 241, 235, 236, 
                254, 254, 252, 149, 179, 181, 156, 157, 146, 147, 144, 145, 150, 151, 148, 149, 
                170, 171, 168, 169, 174, 175, 172, 173, 162, 163, 211, 200, 193, 201, 168, 136, 
                144, 187, 184, 185, 190, 191, 188, 189, 178, 179, 176, 177, 182, 183, 180, 181, 
                202, 203, 200, 201, 206, 189, 137, 138, 139, 144, 148, 132, 148, 174, 128, 201, 
                247, 241, 216, 217, 222, 223, 220, 221, 210, 211, 208, 209, 214, 215, 212, 213, 
                234, 235, 232, 233, 238, 239, 141, 128, 150, 130, 236, 204, 204, 231, 228, 229, 
                250, 251, 248, 249, 254, 255, 252, 253, 242, 243, 240, 241, 246, 247, 244, 245, 
                10, 106, 101, 125, 108, 3, 33, 39, 2, 3, 0, 1, 6, 7, 4, 5, 
                26, 27, 24, 25, 30, 31, 28, 29, 18, 19, 16, 17, 119, 122, 96, 118, 
                38, 6, 2, 41, 46, 47, 44, 45, 34, 35, 32, 33, 38, 39, 36, 37, 
                58, 59, 56, 57, 62, 63, 60, 94, 94, 90, 85, 95, 66, 59, 25, 31, 
                74, 75, 72, 73, 78, 79, 76, 77, 66, 67, 64, 65, 70, 71, 68, 69, 
                90, 91, 88, 89, 58, 48, 50, 58, 62, 54, 57, 53, 123, 125, 84, 85, 
                106, 107, 104, 105, 110, 111, 108, 109, 98, 99, 96, 97, 102, 103, 100, 101, 
                122, 123, 113, 121, 8, 30, 16, 8, 23, 0, 112, 121, 105, 123, 116, 106, 
                134, 139, 151, 133, 142, 144, 128, 141, 157, 143, 128, 158, 138, 135, 155, 137, 
                154, 132, 148, 153, 129, 147, 156, 130, 158, 147, 143, 157, 150, 136, 152, 149, 
                181, 167, 168, 182, 162, 175, 179, 161, 162, 188, 172, 161, 185, 171, 164, 186, 
                182, 187, 167, 176, 206, 212, 195, 206, 198, 220, 194, 212, 194, 197, 213, 219, 
                185, 170, 171, 189, 167, 160, 162, 185, 144, 130, 142, 146, 135, 132, 144, 140, 
                149, 149, 216, 176, 154, 223, 143, 149, 157, 134, 156, 149, 214, 149, 145, 213, 
                191, 165, 161, 184, 187, 170, 227, 163, 226, 144, 180, 160, 165, 172, 144, 183, 
                187, 184, 189, 249, 228, 255, 252, 242, 188, 243, 153, 191, 184, 178, 166, 144, 
                82, 72, 77, 89, 90, 70, 67, 67, 2, 25, 28, 115, 117, 102, 111, 64, 
                67, 109, 89, 85, 75, 90, 2, 1, 127, 92, 84, 68, 90, 66, 71, 11, 
                125, 78, 64, 115, 108, 120, 110, 90, 74, 49, 53, 106, 104, 99, 114, 70, 
                107, 84, 72, 72, 44, 44, 84, 115, 112, 85, 86, 116, 71, 33, 69, 88, 
                14, 29, 90, 51, 36, 6, 1, 26, 23, 33, 35, 50, 2, 48, 6, 3, 
                72, 33, 47, 55, 73, 73, 51, 69, 66, 74, 36, 20, 65, 64, 61, 23, 
                118, 100, 5, 38, 42, 58, 32, 56, 49, 125, 124, 4, 62, 55, 43, 43, 
                63, 53, 44, 103, 31, 14, 29, 31, 110, 124, 21, 41, 38, 56, 58, 48, 
                196, 223, 150, 149, 254, 145, 131, 148, 202, 192, 225, 240, 197, 253, 204, 220, 
                208, 221, 253, 216, 238, 135, 217, 207, 209, 192, 241, 247, 242, 196, 131, 194, 
                203, 194, 240, 190, 246, 235, 176, 162, 210, 189, 188, 208, 184, 240, 194, 174, 
                163, 202, 207, 237, 200, 174, 183, 229, 248, 165, 210, 167, 253, 237, 224, 220, 
                132, 179, 159, 186, 135, 139, 132, 217, 167, 213, 143, 165, 190, 219, 203, 180, 
                196, 199, 188, 169, 192, 190, 205, 167, 198, 161, 189, 201, 134, 194, 140, 156, 
                137, 170, 129, 142, 141, 131, 190, 184, 176, 128, 133, 174, 128, 232, 145, 178, 
                237, 235, 138, 189, 152, 227, 243, 153, 130, 237, 236, 149, 135, 233, 161, 140, 
                89, 79, 25, 101, 30, 77, 31, 99, 75, 83, 111, 22, 124, 78, 85, 82, 
                120, 104, 15, 105, 86, 87, 101, 103, 11, 70, 89, 92, 83, 83, 8, 26, 
                78, 90, 54, 53, 71, 97, 122, 104, 112, 112, 101, 80, 56, 95, 104, 87, 
                74, 118, 83, 72, 90, 87, 76, 119, 99, 97, 116, 118, 95, 100, 120, 35, 
                40, 51, 24, 29, 31, 64, 39, 5, 39, 80, 11, 6, 30, 91, 75, 44, 
                20, 13, 29, 11, 13, 26, 45, 67, 78, 55, 78, 35, 56, 69, 21, 12, 
                8, 5, 0, 121, 20, 55, 33, 26, 0, 6, 45, 56, 32, 114, 13, 44, 
                41, 17, 50, 19, 59, 105, 24, 56, 26, 22, 58, 20, 0, 27, 34, 26, 
                152, 147, 192, 158, 196, 236, 201, 212, 237, 196, 238, 237, 233, 255, 207, 192, 
                252, 212, 140, 221, 219, 221, 203, 233, 216, 234, 133, 141, 153, 243, 138, 137, 
                165, 217, 219, 200, 197, 234, 245, 219, 227, 239, 245, 228, 184, 212, 204, 196, 
                171, 183, 252, 253, 176, 210, 209, 179, 235, 234, 233, 232, 222, 223, 174, 248, 
                135, 209, 155, 154, 154, 157, 153, 136, 163, 147, 144, 141, 143, 132, 133, 145, 
                147, 148, 150, 169, 177, 172, 189, 173, 187, 167, 152, 131, 147, 150, 144, 164, 
                191, 174, 189, 172, 128, 170, 187, 130, 176, 150, 176, 165, 167, 179, 161, 135, 
                179, 183, 180, 227, 254, 159, 149, 153, 146, 135, 145, 147, 154, 146, 154, 154, 
                106, 105, 97, 101, 98, 97, 99, 109, 96, 106, 108, 109, 114, 110, 105, 96, 
                105, 111, 121, 116, 110, 127, 111, 120, 96, 101, 121, 114, 115, 116, 124, 114, 
                75, 70, 71, 92, 64, 91, 76, 94, 87, 65, 84, 78, 82, 70, 72, 68, 
                87, 84, 77, 87, 74, 95, 76, 82, 65, 67, 81, 72, 91, 82, 90, 65, 
                39, 36, 44, 44, 27, 31, 8, 12, 22, 6, 4, 50, 35, 43, 33, 38, 
                46, 91, 82, 89, 56, 45, 51, 48, 82, 32, 36, 62, 36, 50, 54, 60, 
                6, 7, 104, 30, 6, 10, 30, 8, 98, 23, 1, 3, 10, 2, 10, 10, 
                103, 27, 12, 24, 28, 19, 25, 19, 29, 115, 17, 31, 18, 119, 4, 26, 
                249, 251, 233, 240, 227, 234, 226, 249, 239, 236, 228, 228, 155, 231, 244, 234, 
                233, 235, 249, 224, 243, 250, 242, 233, 255, 252, 244, 244, 227, 231, 240, 244, 
                222, 206, 168, 198, 220, 175, 197, 195, 209, 198, 210, 213, 166, 206, 202, 209, 
                213, 187, 203, 205, 209, 205, 217, 223, 219, 223, 220, 177, 190, 154, 158, 181, 
                202, 203, 200, 201, 206, 207, 204, 205, 194, 195, 192, 193, 198, 199, 196, 197, 
                218, 219, 216, 217, 222, 223, 220, 180, 182, 223, 253, 251, 214, 215, 212, 213, 
                234, 235, 232, 233, 238, 239, 236, 237, 226, 227, 224, 225, 230, 231, 228, 229, 
                250, 251, 248, 249, 138, 158, 158, 145, 151, 157, 159, 253, 219, 221, 244, 245, 
                10, 11, 8, 9, 14, 15, 12, 13, 2, 3, 0, 1, 6, 7, 4, 5, 
                26, 27, 24, 25, 30, 31, 126, 116, 126, 127, 126, 126, 26, 58, 62, 21, 
                42, 43, 40, 41, 46, 47, 44, 45, 34, 35, 32, 33, 38, 39, 36, 37, 
                58, 59, 56, 57, 62, 63, 60, 95, 91, 95, 92, 69, 95, 90, 81, 70, 
                62, 42, 37, 57, 66, 98, 102, 77, 66, 67, 64, 65, 70, 71, 68, 69, 
                90, 91, 88, 89, 94, 95, 92, 93, 82, 83, 80, 81, 86, 87, 84, 38, 
                11, 7, 13, 26, 7, 1, 10, 2, 110, 78, 74, 97, 102, 103, 100, 101, 
                122, 123, 120, 121, 126, 127, 124, 125, 114, 115, 112, 113, 118, 119, 116, 117, 
                138, 139, 136, 250, 239, 227, 233, 254, 227, 238, 239, 244, 232, 243, 136, 168, 
                176, 155, 152, 153, 158, 159, 156, 157, 146, 147, 144, 145, 150, 151, 148, 149, 
                170, 171, 168, 169, 174, 175, 172, 173, 162, 208, 197, 211, 208, 206, 199, 192, 
                206, 218, 192, 216, 211, 208, 201, 211, 198, 191, 157, 155, 182, 183, 180, 181, 
                202, 203, 200, 201, 206, 207, 204, 205, 194, 195, 192, 193, 198, 199, 196, 197, 
                218, 219, 216, 217, 173, 186, 174, 171, 187, 176, 181, 178, 190, 176, 181, 184, 
                133, 158, 134, 157, 226, 194, 198, 237, 226, 227, 224, 225, 230, 231, 228, 229, 
                250, 251, 248, 249, 254, 255, 252, 253, 242, 243, 240, 241, 246, 247, 244, 134, 
                127, 105, 124, 102, 122, 110, 96, 108, 111, 108, 117, 111, 114, 11, 41, 47, 
                26, 27, 24, 25, 30, 31, 28, 29, 18, 19, 16, 17, 22, 23, 20, 21, 
                42, 43, 40, 41, 46, 47, 44, 45, 82, 76, 83, 81, 71, 94, 73, 64, 
                84, 79, 85, 86, 90, 90, 48, 16, 24, 51, 48, 49, 54, 55, 52, 53, 
                74, 75, 72, 73, 78, 79, 76, 77, 66, 67, 64, 65, 70, 71, 68, 69, 
                90, 63, 55, 55, 57, 51, 57, 52, 54, 126, 122, 81, 86, 87, 84, 85, 
                106, 107, 104, 105, 110, 111, 108, 109, 98, 99, 96, 97, 102, 103, 100, 101, 
                122, 123, 120, 112, 126, 9, 29, 17, 7, 22, 3, 113, 126, 104, 120, 117, 
                149, 135, 136, 150, 130, 143, 147, 129, 130, 156, 140, 129, 153, 139, 132, 154, 
                150, 155, 135, 149, 158, 128, 144, 157, 141, 159, 143, 152, 150, 250, 245, 225, 
                201, 195, 193, 199, 201, 175, 164, 196, 198, 170, 206, 228, 241, 200, 246, 208, 
                234, 255, 249, 237, 251, 221, 245, 241, 254, 179, 195, 228, 245, 244, 241, 230, 
                153, 209, 134, 134, 138, 142, 152, 140, 172, 134, 151, 174, 148, 178, 148, 129, 
                155, 143, 157, 187, 151, 147, 144, 221, 161, 152, 153, 129, 204, 215, 166, 144, 
                171, 184, 167, 167, 244, 154, 156, 137, 131, 151, 133, 225, 132, 142, 136, 137, 
                136, 158, 137, 140, 155, 140, 136, 253, 129, 150, 132, 241, 219, 221, 244, 245, 
                10, 11, 8, 9, 14, 15, 12, 13, 2, 3, 0, 1, 6, 7, 4, 5, 
                26, 27, 24, 25, 30, 31, 111, 105, 115, 103, 101, 98, 11, 119, 97, 101, 
                78, 74, 92, 76, 74, 2, 6, 45, 34, 35, 32, 33, 38, 39, 36, 37, 
                58, 59, 56, 57, 62, 63, 60, 61, 50, 51, 48, 49, 54, 55, 52, 66, 
                34, 46, 58, 44, 78, 59, 45, 47, 46, 38, 46, 46, 91, 39, 48, 36, 
                56, 55, 61, 55, 49, 95, 61, 51, 54, 83, 35, 37, 55, 35, 33, 38, 
                119, 11, 29, 25, 10, 14, 24, 4, 12, 4, 0, 20, 22, 3, 5, 17, 
                31, 31, 24, 12, 14, 27, 29, 9, 27, 29, 23, 36, 38, 51, 53, 33, 
                195, 197, 207, 234, 194, 192, 223, 200, 224, 202, 204, 205, 156, 135, 241, 245, 
                254, 250, 236, 252, 158, 236, 232, 242, 224, 246, 242, 248, 250, 251, 148, 230, 
                207, 223, 168, 217, 193, 220, 220, 204, 219, 206, 197, 207, 210, 202, 203, 193, 
                223, 166, 216, 201, 209, 204, 204, 220, 203, 222, 213, 223, 194, 218, 219, 209, 
                175, 203, 191, 161, 171, 189, 169, 205, 171, 167, 221, 161, 175, 163, 167, 137, 
                149, 136, 157, 187, 151, 147, 144, 221, 161, 134, 147, 146, 147, 132, 135, 207, 
                132, 164, 232, 134, 190, 170, 162, 153, 163, 161, 172, 164, 230, 179, 171, 229, 
                153, 183, 183, 170, 187, 157, 181, 177, 190, 243, 234, 148, 129, 182, 184, 185, 
                79, 95, 124, 65, 92, 74, 77, 73, 115, 86, 69, 84, 67, 106, 75, 75, 
                85, 21, 106, 76, 80, 75, 85, 80, 87, 96, 127, 119, 98, 96, 117, 103, 
                79, 87, 88, 70, 93, 78, 92, 68, 78, 108, 103, 104, 104, 87, 101, 118, 
                105, 108, 119, 107, 122, 92, 115, 115, 124, 118, 115, 101, 127, 120, 122, 70, 
                30, 25, 1, 7, 9, 58, 31, 8, 16, 94, 91, 49, 7, 20, 23, 18, 
                21, 9, 28, 89, 67, 60, 19, 19, 28, 22, 19, 5, 31, 24, 26, 48, 
                29, 42, 36, 37, 43, 59, 125, 127, 117, 109, 112, 111, 118, 105, 117, 0, 
                13, 58, 52, 53, 59, 43, 20, 50, 33, 39, 25, 1, 101, 100, 109, 101, 
                154, 238, 255, 200, 194, 195, 201, 217, 234, 204, 211, 213, 246, 200, 214, 209, 
                234, 218, 204, 209, 234, 208, 239, 249, 241, 219, 213, 210, 221, 210, 198, 249, 
                235, 248, 252, 202, 239, 227, 224, 222, 198, 192, 232, 228, 229, 236, 225, 247, 
                201, 223, 219, 241, 251, 252, 247, 248, 224, 221, 245, 229, 225, 248, 230, 254, 
                163, 187, 166, 140, 154, 152, 131, 159, 137, 179, 143, 147, 146, 156, 212, 152, 
                170, 180, 171, 184, 174, 182, 160, 173, 189, 160, 164, 178, 183, 167, 189, 177, 
                136, 229, 142, 141, 140, 159, 173, 185, 170, 135, 161, 181, 167, 148, 171, 176, 
                168, 184, 189, 228, 165, 239, 161, 230, 130, 188, 162, 165, 235, 172, 228, 168, 
                17, 111, 73, 93, 79, 77, 77, 94, 71, 30, 91, 17, 91, 28, 96, 76, 
                91, 87, 93, 90, 74, 2, 15, 6, 98, 86, 66, 66, 95, 68, 64, 70, 
                111, 104, 125, 123, 103, 123, 117, 100, 108, 101, 111, 60, 82, 117, 113, 96, 
                33, 78, 107, 124, 108, 34, 103, 45, 111, 40, 64, 112, 101, 100, 99, 122, 
                24, 15, 85, 18, 94, 18, 87, 41, 3, 23, 5, 39, 9, 21, 9, 4, 
                14, 47, 17, 20, 27, 51, 19, 26, 27, 29, 23, 63, 19, 3, 3, 26, 
                56, 32, 26, 38, 34, 42, 9, 0, 17, 0, 47, 47, 32, 46, 35, 0, 
                31, 12, 57, 53, 50, 58, 40, 30, 61, 61, 54, 56, 49, 18, 53, 55, 
                201, 207, 205, 207, 201, 199, 197, 199, 196, 194, 204, 210, 195, 226, 233, 246, 
                154, 255, 209, 202, 223, 221, 208, 216, 214, 224, 196, 222, 196, 210, 224, 199, 
                235, 229, 251, 232, 237, 251, 229, 226, 236, 163, 211, 245, 231, 245, 240, 198, 
                245, 245, 246, 252, 253, 235, 245, 242, 252, 179, 227, 229, 228, 254, 250, 242, 
                202, 130, 155, 201, 139, 130, 156, 153, 155, 176, 129, 141, 131, 148, 173, 139, 
                156, 148, 216, 137, 159, 141, 157, 144, 151, 135, 149, 131, 214, 155, 145, 155, 
                173, 191, 160, 233, 186, 160, 163, 237, 174, 172, 174, 166, 232, 231, 144, 183, 
                175, 181, 187, 184, 170, 186, 252, 169, 189, 243, 232, 225, 230, 231, 250, 144, 
                103, 120, 108, 124, 99, 98, 117, 126, 73, 74, 80, 1, 99, 106, 119, 97, 
                111, 118, 117, 96, 30, 77, 89, 94, 93, 65, 84, 31, 24, 25, 90, 84, 
                115, 114, 70, 77, 37, 63, 34, 61, 50, 45, 69, 76, 85, 39, 86, 96, 
                124, 59, 37, 57, 77, 91, 60, 126, 122, 118, 115, 122, 115, 101, 52, 101, 
                11, 31, 0, 73, 7, 28, 76, 8, 15, 19, 20, 24, 34, 6, 16, 4, 
                41, 20, 13, 11, 29, 26, 65, 17, 29, 16, 17, 29, 30, 24, 7, 1, 
                113, 15, 41, 61, 47, 45, 45, 62, 39, 126, 28, 17, 9, 20, 16, 6, 
                27, 11, 17, 29, 28, 113, 26, 25, 16, 104, 5, 34, 51, 37, 105, 6, 
                243, 248, 236, 235, 239, 148, 252, 204, 209, 208, 215, 206, 212, 195, 153, 200, 
                219, 200, 204, 220, 204, 212, 217, 196, 137, 227, 223, 195, 194, 138, 135, 133, 
                191, 187, 179, 205, 231, 238, 224, 232, 225, 247, 189, 178, 189, 215, 225, 247, 
                233, 242, 235, 237, 237, 250, 255, 232, 224, 250, 228, 232, 255, 249, 242, 250, 
                215, 191, 154, 156, 139, 175, 186, 162, 171, 167, 180, 179, 167, 169, 183, 164, 
                185, 175, 177, 182, 176, 171, 181, 176, 183, 160, 164, 176, 187, 167, 161, 165, 
                142, 138, 156, 140, 238, 156, 152, 130, 144, 134, 148, 147, 135, 137, 151, 132, 
                153, 143, 145, 150, 144, 210, 214, 253, 242, 243, 240, 241, 246, 247, 244, 245, 
                10, 11, 8, 9, 14, 15, 12, 13, 2, 3, 0, 114, 99, 115, 41, 47, 
                26, 27, 24, 25, 30, 31, 28, 29, 18, 19, 16, 17, 22, 23, 20, 21, 
                42, 43, 40, 41, 71, 92, 95, 72, 76, 71, 69, 69, 38, 58, 36, 69, 
                83, 72, 75, 92, 80, 91, 89, 89, 62, 30, 26, 49, 54, 55, 52, 53, 
                74, 75, 72, 73, 78, 79, 76, 77, 66, 67, 64, 65, 70, 71, 68, 44, 
                41, 45, 55, 48, 58, 58, 56, 93, 79, 83, 48, 56, 37, 33, 59, 60, 
                14, 14, 12, 101, 67, 69, 108, 109, 98, 99, 96, 97, 102, 103, 100, 101, 
                122, 123, 120, 121, 126, 127, 124, 125, 114, 115, 6, 30, 31, 19, 0, 7, 
                235, 229, 251, 232, 237, 251, 229, 226, 236, 247, 233, 236, 227, 244, 240, 228, 
                247, 235, 152, 132, 158, 255, 234, 242, 251, 247, 228, 227, 247, 249, 231, 244, 
                201, 223, 193, 198, 192, 219, 197, 192, 199, 208, 212, 192, 203, 215, 137, 143, 
                186, 187, 184, 185, 190, 191, 188, 189, 178, 179, 176, 177, 182, 183, 180, 181, 
                202, 203, 200, 201, 185, 167, 169, 191, 167, 195, 180, 179, 167, 169, 183, 164, 
                185, 175, 177, 182, 176, 182, 184, 192, 178, 167, 162, 176, 184, 164, 181, 182, 
                158, 130, 135, 135, 135, 139, 136, 136, 142, 134, 148, 132, 230, 129, 150, 138, 
                151, 251, 154, 144, 146, 147, 142, 152, 131, 134, 149, 130, 130, 165, 177, 164, 
                95, 78, 91, 93, 75, 75, 115, 72, 84, 70, 78, 85, 69, 75, 75, 86, 
                83, 85, 95, 102, 91, 73, 89, 83, 70, 67, 81, 72, 95, 89, 83, 106, 
                111, 125, 109, 103, 122, 73, 78, 45, 97, 108, 110, 111, 99, 100, 112, 108, 
                117, 117, 56, 124, 108, 109, 115, 111, 40, 51, 85, 103, 115, 121, 96, 53, 
                17, 91, 21, 71, 61, 42, 32, 40, 33, 55, 64, 75, 70, 33, 54, 42, 
                55, 91, 58, 48, 50, 51, 46, 56, 35, 38, 53, 34, 34, 87, 35, 61, 
                15, 25, 13, 105, 29, 27, 13, 25, 23, 16, 125, 1, 21, 19, 5, 17, 
                15, 8, 24, 10, 10, 30, 8, 8, 1, 33, 53, 32, 35, 50, 39, 33, 
                195, 197, 207, 252, 254, 235, 237, 249, 231, 131, 226, 232, 234, 235, 246, 224, 
                235, 238, 253, 234, 234, 159, 239, 248, 230, 147, 189, 187, 150, 151, 148, 149, 
                170, 171, 168, 169, 174, 175, 172, 173, 162, 163, 160, 161, 166, 167, 164, 165, 
                186, 187, 184, 185, 190, 191, 188, 189, 193, 199, 209, 197, 195, 196, 169, 213, 
                191, 187, 172, 168, 186, 166, 162, 170, 239, 233, 192, 193, 198, 199, 196, 197, 
                218, 219, 216, 217, 222, 223, 220, 221, 210, 211, 208, 209, 214, 215, 212, 213, 
                234, 235, 232, 233, 238, 239, 155, 133, 135, 145, 133, 225, 146, 134, 134, 137, 
                159, 149, 151, 228, 158, 139, 157, 159, 158, 150, 158, 158, 246, 150, 154, 145, 
                10, 120, 124, 104, 122, 122, 127, 16, 98, 113, 101, 112, 115, 98, 119, 113, 
                115, 117, 127, 121, 108, 122, 109, 104, 119, 96, 100, 120, 120, 112, 117, 101, 
                67, 43, 74, 96, 98, 99, 94, 104, 115, 118, 101, 114, 114, 66, 114, 96, 
                116, 111, 34, 57, 74, 92, 76, 61, 80, 122, 124, 125, 68, 114, 101, 96, 
                15, 24, 28, 44, 24, 10, 2, 25, 88, 67, 27, 81, 27, 92, 31, 84, 
                7, 24, 20, 22, 13, 22, 18, 26, 54, 54, 60, 52, 34, 50, 84, 51, 
                24, 4, 5, 105, 12, 6, 0, 1, 16, 6, 17, 20, 3, 20, 16, 101, 
                13, 19, 29, 11, 27, 127, 8, 28, 16, 31, 21, 31, 25, 106, 20, 1, 
                235, 233, 228, 236, 224, 224, 140, 236, 236, 231, 128, 242, 242, 230, 240, 240, 
                233, 134, 248, 234, 234, 254, 232, 232, 225, 242, 224, 248, 150, 231, 213, 204, 
                231, 238, 230, 253, 219, 255, 232, 236, 246, 230, 197, 247, 227, 233, 240, 191, 
                186, 207, 219, 201, 190, 207, 253, 228, 255, 246, 254, 229, 195, 231, 240, 244, 
                158, 142, 173, 159, 139, 129, 152, 215, 194, 152, 208, 156, 221, 156, 213, 152, 
                193, 128, 202, 132, 197, 132, 207, 128, 201, 136, 196, 140, 205, 140, 193, 136, 
                241, 176, 254, 180, 245, 180, 251, 176, 249, 184, 248, 251, 162, 163, 235, 136, 
                151, 244, 161, 160, 167, 166, 252, 149, 154, 233, 189, 188, 236, 164, 167, 168, 
                17, 80, 17, 84, 21, 84, 29, 29, 95, 83, 65, 88, 79, 73, 67, 100, 
                106, 114, 24, 105, 95, 70, 81, 88, 92, 71, 121, 95, 102, 69, 91, 82, 
                120, 110, 123, 122, 75, 121, 105, 99, 118, 57, 32, 85, 69, 87, 36, 85, 
                123, 98, 117, 124, 112, 107, 85, 115, 66, 97, 127, 118, 100, 114, 103, 102, 
                47, 29, 13, 7, 26, 85, 76, 62, 7, 13, 4, 53, 37, 55, 68, 32, 
                45, 26, 20, 21, 27, 11, 52, 18, 1, 7, 57, 33, 86, 7, 21, 7, 
                57, 46, 104, 44, 60, 61, 35, 63, 17, 38, 46, 37, 18, 4, 20, 101, 
                31, 12, 57, 53, 50, 58, 40, 21, 61, 32, 36, 1, 57, 37, 32, 117, 
                218, 202, 218, 218, 203, 143, 201, 223, 208, 204, 210, 242, 195, 201, 192, 241, 
                249, 235, 152, 202, 203, 220, 223, 216, 193, 192, 227, 212, 216, 211, 224, 246, 
                218, 171, 237, 241, 237, 234, 252, 249, 235, 236, 238, 161, 188, 201, 225, 242, 
                213, 233, 205, 233, 250, 254, 232, 248, 208, 250, 252, 253, 182, 196, 224, 244, 
                152, 159, 171, 133, 129, 156, 137, 175, 139, 143, 140, 193, 181, 147, 133, 151, 
                142, 184, 144, 156, 157, 148, 172, 156, 139, 158, 149, 159, 130, 164, 128, 148, 
                190, 190, 187, 233, 157, 187, 173, 191, 182, 183, 131, 169, 163, 164, 175, 149, 
                187, 162, 181, 188, 176, 171, 143, 169, 179, 167, 165, 162, 246, 131, 181, 183, 
                70, 78, 102, 70, 20, 15, 98, 66, 2, 83, 65, 88, 75, 66, 74, 81, 
                26, 95, 93, 77, 95, 86, 80, 78, 18, 85, 95, 68, 88, 83, 20, 101, 
                107, 114, 101, 108, 96, 123, 95, 120, 97, 96, 101, 114, 117, 61, 36, 86, 
                110, 116, 106, 124, 74, 109, 125, 115, 97, 114, 115, 101, 127, 120, 122
            };
            // Unmasks the array in place, exactly once. Each byte is XORed with the low eight bits
            // of its position, XORed with 170. For position 0 the mask is 0 ^ 170 = 170, and
            // position 1 gives 171. Position 300 has low byte 44, giving 44 ^ 170 = 134. The mask
            // repeats every 256 positions, so position 256 uses 170 again. Because the mask
            // depends on absolute position, inserting or removing a byte anywhere puts every later
            // byte on a different mask. Every later entry must then be re-encoded and its offset
            // moved. Running the loop a second time would restore the stored form, since XOR with
            // the same value undoes itself.
            for (int i = 0; i < StringTable.EncodedBytes.Length; i++) {
                // The cast keeps only the low byte of i, so for positions of 256 or more the mask
                // stays within 0 to 255 and the result fits back in a byte.
                StringTable.EncodedBytes[i] = (byte) (StringTable.EncodedBytes[i] ^ ((byte)i ^ 170)) ;
            }
        }

        /// <summary>
        /// Once the static constructor has finished, this array holds the unmasked UTF-8 bytes that
        /// Decode slices. It is internal and writable. Changing its contents alters entries decoded
        /// afterwards, but not those already cached.
        /// </summary>
        internal static byte[] EncodedBytes;
        /// <summary>
        /// One slot per entry, null until that entry is first decoded. Writing another string into
        /// a slot changes what that accessor returns from then on.
        /// </summary>
        internal static string[] DecodedStrings;

        /// <summary>
        /// Turns the byte range from offset up to offset + length into text and caches it under
        /// index. The range must lie inside EncodedBytes, or Encoding.GetString throws
        /// ArgumentOutOfRangeException. In that case nothing is cached, so the next call tries
        /// again and fails the same way. Offset and length must also fall on character boundaries.
        /// A range that cuts a multi-byte UTF-8 sequence does not throw, but it yields U+FFFD
        /// replacement characters at the cut.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            // Encoding.UTF8 substitutes U+FFFD for invalid byte sequences instead of throwing. A
            // wrong mask or offset therefore shows up as wrong text, not as an exception. A byte
            // order mark at the start of a range is kept as the character U+FEFF, not stripped.
            string s = Encoding.UTF8.GetString(StringTable.EncodedBytes, offset, length);
            // Stored before returning so that later calls skip decoding. GetString never returns
            // null, so the slot always becomes non-null here.
            StringTable.DecodedStrings[index] = s;
            // Returns the instance just cached, so later callers see the same reference unless
            // another thread decoded concurrently and overwrote the slot.
            return s;
        }
    }
