namespace Velraren.Net.Console.Strings
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Interop;
    
	
    public partial class StringsResourceProxy : INotifyPropertyChanged
    {
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0156
        {
            get
            {
                return Strings.L0156;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0157
        {
            get
            {
                return Strings.L0157;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0158
        {
            get
            {
                return Strings.L0158;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0159
        {
            get
            {
                return Strings.L0159;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0160
        {
            get
            {
                return Strings.L0160;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0161
        {
            get
            {
                return Strings.L0161;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0162
        {
            get
            {
                return Strings.L0162;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0163
        {
            get
            {
                return Strings.L0163;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0164
        {
            get
            {
                return Strings.L0164;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0165
        {
            get
            {
                return Strings.L0165;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0166
        {
            get
            {
                return Strings.L0166;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0167
        {
            get
            {
                return Strings.L0167;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0168
        {
            get
            {
                return Strings.L0168;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0169
        {
            get
            {
                return Strings.L0169;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0170
        {
            get
            {
                return Strings.L0170;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0171
        {
            get
            {
                return Strings.L0171;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0172
        {
            get
            {
                return Strings.L0172;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0173
        {
            get
            {
                return Strings.L0173;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0174
        {
            get
            {
                return Strings.L0174;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0175
        {
            get
            {
                return Strings.L0175;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0176
        {
            get
            {
                return Strings.L0176;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0177
        {
            get
            {
                return Strings.L0177;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0178
        {
            get
            {
                return Strings.L0178;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0179
        {
            get
            {
                return Strings.L0179;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0180
        {
            get
            {
                return Strings.L0180;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0181
        {
            get
            {
                return Strings.L0181;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0182
        {
            get
            {
                return Strings.L0182;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0183
        {
            get
            {
                return Strings.L0183;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0184
        {
            get
            {
                return Strings.L0184;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0185
        {
            get
            {
                return Strings.L0185;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0186
        {
            get
            {
                return Strings.L0186;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0187
        {
            get
            {
                return Strings.L0187;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0188
        {
            get
            {
                return Strings.L0188;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0189
        {
            get
            {
                return Strings.L0189;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0190
        {
            get
            {
                return Strings.L0190;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0191
        {
            get
            {
                return Strings.L0191;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0192
        {
            get
            {
                return Strings.L0192;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0193
        {
            get
            {
                return Strings.L0193;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0194
        {
            get
            {
                return Strings.L0194;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0195
        {
            get
            {
                return Strings.L0195;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0196
        {
            get
            {
                return Strings.L0196;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0197
        {
            get
            {
                return Strings.L0197;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0198
        {
            get
            {
                return Strings.L0198;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0199
        {
            get
            {
                return Strings.L0199;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0200
        {
            get
            {
                return Strings.L0200;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0201
        {
            get
            {
                return Strings.L0201;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0202
        {
            get
            {
                return Strings.L0202;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0203
        {
            get
            {
                return Strings.L0203;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0204
        {
            get
            {
                return Strings.L0204;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0205
        {
            get
            {
                return Strings.L0205;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0206
        {
            get
            {
                return Strings.L0206;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0207
        {
            get
            {
                return Strings.L0207;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0208
        {
            get
            {
                return Strings.L0208;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0209
        {
            get
            {
                return Strings.L0209;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0210
        {
            get
            {
                return Strings.L0210;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0211
        {
            get
            {
                return Strings.L0211;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0212
        {
            get
            {
                return Strings.L0212;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0213
        {
            get
            {
                return Strings.L0213;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0214
        {
            get
            {
                return Strings.L0214;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0215
        {
            get
            {
                return Strings.L0215;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0216
        {
            get
            {
                return Strings.L0216;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0217
        {
            get
            {
                return Strings.L0217;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0218
        {
            get
            {
                return Strings.L0218;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0219
        {
            get
            {
                return Strings.L0219;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0220
        {
            get
            {
                return Strings.L0220;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0221
        {
            get
            {
                return Strings.L0221;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0222
        {
            get
            {
                return Strings.L0222;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0223
        {
            get
            {
                return Strings.L0223;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0224
        {
            get
            {
                return Strings.L0224;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0225
        {
            get
            {
                return Strings.L0225;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0226
        {
            get
            {
                return Strings.L0226;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0227
        {
            get
            {
                return Strings.L0227;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0228
        {
            get
            {
                return Strings.L0228;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0229
        {
            get
            {
                return Strings.L0229;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0230
        {
            get
            {
                return Strings.L0230;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0231
        {
            get
            {
                return Strings.L0231;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0232
        {
            get
            {
                return Strings.L0232;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0233
        {
            get
            {
                return Strings.L0233;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0234
        {
            get
            {
                return Strings.L0234;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0235
        {
            get
            {
                return Strings.L0235;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0236
        {
            get
            {
                return Strings.L0236;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0237
        {
            get
            {
                return Strings.L0237;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0238
        {
            get
            {
                return Strings.L0238;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0239
        {
            get
            {
                return Strings.L0239;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0240
        {
            get
            {
                return Strings.L0240;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0241
        {
            get
            {
                return Strings.L0241;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0242
        {
            get
            {
                return Strings.L0242;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0243
        {
            get
            {
                return Strings.L0243;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0244
        {
            get
            {
                return Strings.L0244;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0245
        {
            get
            {
                return Strings.L0245;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0246
        {
            get
            {
                return Strings.L0246;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0247
        {
            get
            {
                return Strings.L0247;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0248
        {
            get
            {
                return Strings.L0248;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0249
        {
            get
            {
                return Strings.L0249;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0250
        {
            get
            {
                return Strings.L0250;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0251
        {
            get
            {
                return Strings.L0251;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0252
        {
            get
            {
                return Strings.L0252;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0253
        {
            get
            {
                return Strings.L0253;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0254
        {
            get
            {
                return Strings.L0254;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0255
        {
            get
            {
                return Strings.L0255;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0256
        {
            get
            {
                return Strings.L0256;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0257
        {
            get
            {
                return Strings.L0257;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0258
        {
            get
            {
                return Strings.L0258;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0259
        {
            get
            {
                return Strings.L0259;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0260
        {
            get
            {
                return Strings.L0260;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0261
        {
            get
            {
                return Strings.L0261;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0262
        {
            get
            {
                return Strings.L0262;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0263
        {
            get
            {
                return Strings.L0263;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0264
        {
            get
            {
                return Strings.L0264;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0265
        {
            get
            {
                return Strings.L0265;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0266
        {
            get
            {
                return Strings.L0266;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0267
        {
            get
            {
                return Strings.L0267;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0268
        {
            get
            {
                return Strings.L0268;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0269
        {
            get
            {
                return Strings.L0269;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0270
        {
            get
            {
                return Strings.L0270;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0271
        {
            get
            {
                return Strings.L0271;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0272
        {
            get
            {
                return Strings.L0272;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0273
        {
            get
            {
                return Strings.L0273;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0274
        {
            get
            {
                return Strings.L0274;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0275
        {
            get
            {
                return Strings.L0275;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0276
        {
            get
            {
                return Strings.L0276;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0277
        {
            get
            {
                return Strings.L0277;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0278
        {
            get
            {
                return Strings.L0278;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0279
        {
            get
            {
                return Strings.L0279;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0280
        {
            get
            {
                return Strings.L0280;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0281
        {
            get
            {
                return Strings.L0281;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0282
        {
            get
            {
                return Strings.L0282;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0283
        {
            get
            {
                return Strings.L0283;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0284
        {
            get
            {
                return Strings.L0284;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0285
        {
            get
            {
                return Strings.L0285;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0286
        {
            get
            {
                return Strings.L0286;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0287
        {
            get
            {
                return Strings.L0287;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0288
        {
            get
            {
                return Strings.L0288;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0289
        {
            get
            {
                return Strings.L0289;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0290
        {
            get
            {
                return Strings.L0290;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0291
        {
            get
            {
                return Strings.L0291;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0292
        {
            get
            {
                return Strings.L0292;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0293
        {
            get
            {
                return Strings.L0293;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0294
        {
            get
            {
                return Strings.L0294;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0295
        {
            get
            {
                return Strings.L0295;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0296
        {
            get
            {
                return Strings.L0296;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0297
        {
            get
            {
                return Strings.L0297;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0298
        {
            get
            {
                return Strings.L0298;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0299
        {
            get
            {
                return Strings.L0299;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0300
        {
            get
            {
                return Strings.L0300;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0301
        {
            get
            {
                return Strings.L0301;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0302
        {
            get
            {
                return Strings.L0302;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0303
        {
            get
            {
                return Strings.L0303;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0304
        {
            get
            {
                return Strings.L0304;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0305
        {
            get
            {
                return Strings.L0305;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0306
        {
            get
            {
                return Strings.L0306;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0307
        {
            get
            {
                return Strings.L0307;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0308
        {
            get
            {
                return Strings.L0308;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0309
        {
            get
            {
                return Strings.L0309;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0310
        {
            get
            {
                return Strings.L0310;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0311
        {
            get
            {
                return Strings.L0311;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0312
        {
            get
            {
                return Strings.L0312;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0313
        {
            get
            {
                return Strings.L0313;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0314
        {
            get
            {
                return Strings.L0314;
            }
        }
		
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0315
        {
            get
            {
                return Strings.L0315;
            }
        }
    }
}
