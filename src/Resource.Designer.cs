#pragma warning disable 1591

namespace belreria {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource()
		{
						global::Android.Runtime.ResourceIdManager.UpdateIdValues();
					}
		public static void UpdateIdValues()
		{
			global::Gcm.Client.Resource.String.library_name = global::belreria.Resource.String.library_name;
			global::ZXing.Mobile.Resource.Id.contentFrame = global::belreria.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::belreria.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::belreria.Resource.Layout.zxingscannerfragmentlayout;
			
		}
		
		public class Animation
		{
			
			// aapt resource value: 0x7f040000
			public const int eyes = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int fade = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int hold = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int layout_bottom_to_top_slide = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int slide_right = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int zoom_enter = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int zoom_exit = 2130968582;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Attribute
		{
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean
		{
			
			// aapt resource value: 0x7f0a0003
			public const int V1 = 2131361795;
			
			// aapt resource value: 0x7f0a000c
			public const int bAvailable = 2131361804;
			
			// aapt resource value: 0x7f0a0006
			public const int bCallme = 2131361798;
			
			// aapt resource value: 0x7f0a000a
			public const int bCallus = 2131361802;
			
			// aapt resource value: 0x7f0a0014
			public const int bCitz = 2131361812;
			
			// aapt resource value: 0x7f0a0008
			public const int bDiag = 2131361800;
			
			// aapt resource value: 0x7f0a000d
			public const int bEmail = 2131361805;
			
			// aapt resource value: 0x7f0a0011
			public const int bExpenses = 2131361809;
			
			// aapt resource value: 0x7f0a0013
			public const int bExtra = 2131361811;
			
			// aapt resource value: 0x7f0a0017
			public const int bExtra2 = 2131361815;
			
			// aapt resource value: 0x7f0a0012
			public const int bForceApply = 2131361810;
			
			// aapt resource value: 0x7f0a0000
			public const int bImages = 2131361792;
			
			// aapt resource value: 0x7f0a000b
			public const int bNeg = 2131361803;
			
			// aapt resource value: 0x7f0a0016
			public const int bNews = 2131361814;
			
			// aapt resource value: 0x7f0a0015
			public const int bNick = 2131361813;
			
			// aapt resource value: 0x7f0a0007
			public const int bRefer = 2131361799;
			
			// aapt resource value: 0x7f0a0018
			public const int bSalary = 2131361816;
			
			// aapt resource value: 0x7f0a0010
			public const int bSimilar = 2131361808;
			
			// aapt resource value: 0x7f0a000e
			public const int bSlider = 2131361806;
			
			// aapt resource value: 0x7f0a0004
			public const int bSocial = 2131361796;
			
			// aapt resource value: 0x7f0a0002
			public const int bTableViews = 2131361794;
			
			// aapt resource value: 0x7f0a0009
			public const int bTemp = 2131361801;
			
			// aapt resource value: 0x7f0a000f
			public const int bTweet = 2131361807;
			
			// aapt resource value: 0x7f0a0005
			public const int bTypes = 2131361797;
			
			// aapt resource value: 0x7f0a0001
			public const int bWebImages = 2131361793;
			
			// aapt resource value: 0x7f0a0019
			public const int ApplyButton = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int AvailButton = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int CallButton = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int DiagButton = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int EmailButton = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public const int MeButton = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int ReferButton = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int SalButton = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int SimilarButton = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int SliderButton = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int TweetButton = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int bCizt = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int bSimple = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int bV1 = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int citzButton = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int extraButton = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int extraButton2 = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int newsButton = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int nickButton = 2131361835;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f070053
			public const int DarkBrown = 2131165267;
			
			// aapt resource value: 0x7f070050
			public const int DarkRed = 2131165264;
			
			// aapt resource value: 0x7f070052
			public const int Gold = 2131165266;
			
			// aapt resource value: 0x7f070054
			public const int LightBrown = 2131165268;
			
			// aapt resource value: 0x7f07002b
			public const int actionBarBackground = 2131165227;
			
			// aapt resource value: 0x7f07002a
			public const int actionBarHighlight = 2131165226;
			
			// aapt resource value: 0x7f07002d
			public const int actionModeBackground = 2131165229;
			
			// aapt resource value: 0x7f07002c
			public const int actionModeHighlight = 2131165228;
			
			// aapt resource value: 0x7f070045
			public const int album_list_cover_image_frame = 2131165253;
			
			// aapt resource value: 0x7f070047
			public const int barDark = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int barDarkBorder = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int barLight = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int barLightBorder = 2131165258;
			
			// aapt resource value: 0x7f07004c
			public const int black = 2131165260;
			
			// aapt resource value: 0x7f07002f
			public const int blackBackground = 2131165231;
			
			// aapt resource value: 0x7f070002
			public const int blue = 2131165186;
			
			// aapt resource value: 0x7f070004
			public const int blueBackground = 2131165188;
			
			// aapt resource value: 0x7f070006
			public const int buttonHighlight = 2131165190;
			
			// aapt resource value: 0x7f070055
			public const int creme = 2131165269;
			
			// aapt resource value: 0x7f07001f
			public const int darkBlueText = 2131165215;
			
			// aapt resource value: 0x7f07001c
			public const int darkButtonText = 2131165212;
			
			// aapt resource value: 0x7f070021
			public const int darkGrayText = 2131165217;
			
			// aapt resource value: 0x7f070005
			public const int dialogBoxTitleBackground = 2131165189;
			
			// aapt resource value: 0x7f070028
			public const int errorText = 2131165224;
			
			// aapt resource value: 0x7f070032
			public const int feature_popover_bg = 2131165234;
			
			// aapt resource value: 0x7f070031
			public const int feature_popover_border = 2131165233;
			
			// aapt resource value: 0x7f07000b
			public const int fileListMediumGrayText = 2131165195;
			
			// aapt resource value: 0x7f070008
			public const int filelistBackground = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int filelistItemFocused = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int filelistItemPressed = 2131165194;
			
			// aapt resource value: 0x7f070034
			public const int folderTitleBackground = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int folderTitleBackgroundBorder = 2131165237;
			
			// aapt resource value: 0x7f07000e
			public const int galleryChromeBackground = 2131165198;
			
			// aapt resource value: 0x7f070010
			public const int galleryChromeTransparencyBackgroundDark = 2131165200;
			
			// aapt resource value: 0x7f07000f
			public const int galleryChromeTransparencyBackgroundLight = 2131165199;
			
			// aapt resource value: 0x7f07000d
			public const int galleryItemSelectedOverlay = 2131165197;
			
			// aapt resource value: 0x7f070016
			public const int grayBlueishText = 2131165206;
			
			// aapt resource value: 0x7f07001b
			public const int grayButtonText = 2131165211;
			
			// aapt resource value: 0x7f070001
			public const int green = 2131165185;
			
			// aapt resource value: 0x7f070019
			public const int greenButtonText = 2131165209;
			
			// aapt resource value: 0x7f07004e
			public const int grey = 2131165262;
			
			// aapt resource value: 0x7f07001d
			public const int lightBlueBackground = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int lightBlueBackground2 = 2131165214;
			
			// aapt resource value: 0x7f07004d
			public const int lightgrey = 2131165261;
			
			// aapt resource value: 0x7f07000c
			public const int listEmptyText = 2131165196;
			
			// aapt resource value: 0x7f070051
			public const int listseparator = 2131165265;
			
			// aapt resource value: 0x7f070011
			public const int localFilelistBackground = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int localListEmptyText = 2131165202;
			
			// aapt resource value: 0x7f070018
			public const int loginButtonText = 2131165208;
			
			// aapt resource value: 0x7f070015
			public const int loginText = 2131165205;
			
			// aapt resource value: 0x7f070020
			public const int mediumGrayText = 2131165216;
			
			// aapt resource value: 0x7f070056
			public const int menufinderred = 2131165270;
			
			// aapt resource value: 0x7f070029
			public const int passcodeBackgroundOverride = 2131165225;
			
			// aapt resource value: 0x7f07003e
			public const int passwordStrength1 = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int passwordStrength2 = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int passwordStrength3 = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int passwordStrength4 = 2131165249;
			
			// aapt resource value: 0x7f07003c
			public const int passwordStrengthMeterLit = 2131165244;
			
			// aapt resource value: 0x7f07003b
			public const int passwordStrengthMeterUnlit = 2131165243;
			
			// aapt resource value: 0x7f07003a
			public const int passwordStrengthText = 2131165242;
			
			// aapt resource value: 0x7f07003d
			public const int passwordStrengthUnlitPhone = 2131165245;
			
			// aapt resource value: 0x7f07002e
			public const int photoTabBackground = 2131165230;
			
			// aapt resource value: 0x7f070000
			public const int red = 2131165184;
			
			// aapt resource value: 0x7f07001a
			public const int redButtonText = 2131165210;
			
			// aapt resource value: 0x7f070017
			public const int ssLoginText = 2131165207;
			
			// aapt resource value: 0x7f070044
			public const int ss_passwordStrengthMeterLit = 2131165252;
			
			// aapt resource value: 0x7f070043
			public const int ss_passwordStrengthMeterUnlit = 2131165251;
			
			// aapt resource value: 0x7f070042
			public const int ss_passwordStrengthText = 2131165250;
			
			// aapt resource value: 0x7f070033
			public const int statusBarSeparator = 2131165235;
			
			// aapt resource value: 0x7f070014
			public const int text = 2131165204;
			
			// aapt resource value: 0x7f070007
			public const int textFieldStroke = 2131165191;
			
			// aapt resource value: 0x7f070013
			public const int textHighlight = 2131165203;
			
			// aapt resource value: 0x7f070026
			public const int titleBarText = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int titleBarTextWhite = 2131165223;
			
			// aapt resource value: 0x7f070025
			public const int tourBoxText = 2131165221;
			
			// aapt resource value: 0x7f070024
			public const int tourGrayBorder = 2131165220;
			
			// aapt resource value: 0x7f070022
			public const int tourText = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int tourTitleText = 2131165219;
			
			// aapt resource value: 0x7f070037
			public const int translucentBlackBackground = 2131165239;
			
			// aapt resource value: 0x7f070039
			public const int translucentFileListMediumGrayText = 2131165241;
			
			// aapt resource value: 0x7f070036
			public const int translucentWhiteBackground = 2131165238;
			
			// aapt resource value: 0x7f070038
			public const int translucentWhiteText = 2131165240;
			
			// aapt resource value: 0x7f07004b
			public const int transparent = 2131165259;
			
			// aapt resource value: 0x7f070046
			public const int videoIconDetailsBackground = 2131165254;
			
			// aapt resource value: 0x7f07004f
			public const int white = 2131165263;
			
			// aapt resource value: 0x7f070003
			public const int whiteBackground = 2131165187;
			
			// aapt resource value: 0x7f070030
			public const int whiteText = 2131165232;
			
			// aapt resource value: 0x7f070057
			public const int AppBar = 2131165271;
			
			// aapt resource value: 0x7f070058
			public const int ButtonColor = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int HeadlineColor = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int MainWindowColor = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int MainWindowColorA = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int Menu = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int TextColor = 2131165277;
			
			// aapt resource value: 0x7f07005e
			public const int TypeTint = 2131165278;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension
		{
			
			// aapt resource value: 0x7f05000f
			public const int appStoreInterstitialMargin = 2131034127;
			
			// aapt resource value: 0x7f05000e
			public const int buttonTextSize = 2131034126;
			
			// aapt resource value: 0x7f050000
			public const int dbx_action_bar_default_height = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int dbx_action_bar_icon_vertical_padding = 2131034113;
			
			// aapt resource value: 0x7f050005
			public const int dbx_action_bar_subtitle_bottom_margin = 2131034117;
			
			// aapt resource value: 0x7f050003
			public const int dbx_action_bar_subtitle_text_size = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int dbx_action_bar_subtitle_top_margin = 2131034116;
			
			// aapt resource value: 0x7f050002
			public const int dbx_action_bar_title_text_size = 2131034114;
			
			// aapt resource value: 0x7f050006
			public const int dbx_action_button_min_width = 2131034118;
			
			// aapt resource value: 0x7f05000c
			public const int dbx_dialog_min_width_major = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int dbx_dialog_min_width_minor = 2131034125;
			
			// aapt resource value: 0x7f050009
			public const int dbx_dropdownitem_icon_width = 2131034121;
			
			// aapt resource value: 0x7f050007
			public const int dbx_dropdownitem_text_padding_left = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int dbx_dropdownitem_text_padding_right = 2131034120;
			
			// aapt resource value: 0x7f05000b
			public const int dbx_search_view_preferred_width = 2131034123;
			
			// aapt resource value: 0x7f05000a
			public const int dbx_search_view_text_min_width = 2131034122;
			
			// aapt resource value: 0x7f050011
			public const int fileChooserButtonLeft = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int fileChooserButtonRight = 2131034130;
			
			// aapt resource value: 0x7f050010
			public const int fileChooserButtonsPadding = 2131034128;
			
			// aapt resource value: 0x7f050016
			public const int fileChooserPaddingBottom = 2131034134;
			
			// aapt resource value: 0x7f050014
			public const int fileChooserPaddingLeft = 2131034132;
			
			// aapt resource value: 0x7f050013
			public const int fileChooserPaddingRight = 2131034131;
			
			// aapt resource value: 0x7f050015
			public const int fileChooserPaddingTop = 2131034133;
			
			// aapt resource value: 0x7f050017
			public const int fileChooserTitleText = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int titleTextViewWidth = 2131034136;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int about = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int aMarked0_0 = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int applications = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int borders = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int btEmail = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int btnCalculate = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int btnDeleteAccessory = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int btnProfile = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int btnReceiptsCamera = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btnSettings = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int calendar = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int common_bar_light_gray_bottom = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int common_btn_green_disabled = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int common_btn_green_focused = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int common_btn_green_normal = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int common_btn_green_pressed = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int common_btn_light_gray_disabled = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int common_btn_light_gray_focused = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int common_btn_light_gray_normal = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int common_btn_light_gray_pressed = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int common_button_green = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int common_button_light_gray = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int current = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int datecell = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int datecellmarked = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int datecellselectedmarked = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int dialog_disclosure = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int dialog_expander_ic_minimized = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int disclosureIndicator = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int eMarked0_0 = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int empty = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int eyes_01 = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int eyes_02 = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int eyes_03 = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int eyes_04 = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int eyes_05 = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int eyes_06 = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int eyes_07 = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int favorited = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int favorited3 = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int favorites = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int @file = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int filtericon = 2130837546;
			
			// aapt resource value: 0x7f020054
			public const int focused = 2130837588;
			
			// aapt resource value: 0x7f02002b
			public const int folder = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int home = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int ic_launcher = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int Icon = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int Icon2 = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int icon_new = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int imgNew = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int imgOld = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int jobapp = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int LoginEmail = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int LoginLinkedIn = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int maps = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int Marked0_0 = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int news = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int profile = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int qrcode_img = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int QRicon = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int register = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int roundrect = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int roundrect2 = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int search = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int select = 2130837568;
			
			// aapt resource value: 0x7f020055
			public const int selected = 2130837589;
			
			// aapt resource value: 0x7f020041
			public const int splash = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int star_off = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int star_on = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int tab_dropbox = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int tab_dropbox_inactive = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int tableborder = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int tableborderbottom = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int tablebordertop = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int tablerow = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int testborder = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int tick = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int tigers = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int today = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int todaymarked = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int todaymarkednormal = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int topbar = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int twitter = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int txtInputRate = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int userguide = 2130837587;
			
			// aapt resource value: 0x7f020056
			public const int arrow = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int bullet_01 = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int bullet_02 = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int bullet_03 = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int custombutton = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int cv = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int ic_action_collections_collection = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int ic_action_collections_trash = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int ic_action_document = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_action_new_document = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int iphb = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int ipmail = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int knitback = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int newsread = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int newsunread = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int selectall = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int untick = 2130837606;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f0b008b
			public const int ApplicationRow = 2131427467;
			
			// aapt resource value: 0x7f0b00b5
			public const int DateLabel = 2131427509;
			
			// aapt resource value: 0x7f0b00b4
			public const int DateRow = 2131427508;
			
			// aapt resource value: 0x7f0b00b6
			public const int Dateextra = 2131427510;
			
			// aapt resource value: 0x7f0b007e
			public const int EditText = 2131427454;
			
			// aapt resource value: 0x7f0b0062
			public const int Layoutview2 = 2131427426;
			
			// aapt resource value: 0x7f0b0064
			public const int LimageButton1 = 2131427428;
			
			// aapt resource value: 0x7f0b0065
			public const int LimageButton2 = 2131427429;
			
			// aapt resource value: 0x7f0b0042
			public const int LimageButton3 = 2131427394;
			
			// aapt resource value: 0x7f0b0066
			public const int LimageButton4 = 2131427430;
			
			// aapt resource value: 0x7f0b0067
			public const int LimageButton5 = 2131427431;
			
			// aapt resource value: 0x7f0b0069
			public const int LimageButton6 = 2131427433;
			
			// aapt resource value: 0x7f0b006b
			public const int LimageButton7 = 2131427435;
			
			// aapt resource value: 0x7f0b006c
			public const int LimageButton8 = 2131427436;
			
			// aapt resource value: 0x7f0b006d
			public const int LimageButtont1 = 2131427437;
			
			// aapt resource value: 0x7f0b006e
			public const int LimageButtont2 = 2131427438;
			
			// aapt resource value: 0x7f0b006f
			public const int LimageButtont3 = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public const int LimageButtont4 = 2131427440;
			
			// aapt resource value: 0x7f0b0071
			public const int LimageButtont5 = 2131427441;
			
			// aapt resource value: 0x7f0b0072
			public const int LimageButtont6 = 2131427442;
			
			// aapt resource value: 0x7f0b00d0
			public const int LimageEmail = 2131427536;
			
			// aapt resource value: 0x7f0b00cf
			public const int LimageLinkedIn = 2131427535;
			
			// aapt resource value: 0x7f0b0063
			public const int LimageView1 = 2131427427;
			
			// aapt resource value: 0x7f0b00bd
			public const int LocationLabel = 2131427517;
			
			// aapt resource value: 0x7f0b00bc
			public const int LocationRow = 2131427516;
			
			// aapt resource value: 0x7f0b00be
			public const int Locationextra = 2131427518;
			
			// aapt resource value: 0x7f0b0041
			public const int Price = 2131427393;
			
			// aapt resource value: 0x7f0b0084
			public const int ProfileRow = 2131427460;
			
			// aapt resource value: 0x7f0b0043
			public const int Qty = 2131427395;
			
			// aapt resource value: 0x7f0b0050
			public const int TextView01 = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public const int TextView02 = 2131427409;
			
			// aapt resource value: 0x7f0b00b0
			public const int TitleLabel = 2131427504;
			
			// aapt resource value: 0x7f0b00af
			public const int TitleRow = 2131427503;
			
			// aapt resource value: 0x7f0b00b1
			public const int Titleextra = 2131427505;
			
			// aapt resource value: 0x7f0b0088
			public const int VacanciesRow = 2131427464;
			
			// aapt resource value: 0x7f0b0055
			public const int allFiltersDeselectButton = 2131427413;
			
			// aapt resource value: 0x7f0b0054
			public const int allFiltersSelectButton = 2131427412;
			
			// aapt resource value: 0x7f0b0018
			public const int applyForVacancy = 2131427352;
			
			// aapt resource value: 0x7f0b0083
			public const int blockProfile = 2131427459;
			
			// aapt resource value: 0x7f0b004e
			public const int btnAdd = 2131427406;
			
			// aapt resource value: 0x7f0b008c
			public const int btnApplications = 2131427468;
			
			// aapt resource value: 0x7f0b0012
			public const int btnCancel = 2131427346;
			
			// aapt resource value: 0x7f0b0011
			public const int btnClear = 2131427345;
			
			// aapt resource value: 0x7f0b0037
			public const int btnDelete = 2131427383;
			
			// aapt resource value: 0x7f0b00cc
			public const int btnEdit = 2131427532;
			
			// aapt resource value: 0x7f0b007f
			public const int btnEmail = 2131427455;
			
			// aapt resource value: 0x7f0b0080
			public const int btnFav = 2131427456;
			
			// aapt resource value: 0x7f0b0052
			public const int btnFilter = 2131427410;
			
			// aapt resource value: 0x7f0b00cd
			public const int btnNewshift = 2131427533;
			
			// aapt resource value: 0x7f0b0085
			public const int btnProfile = 2131427461;
			
			// aapt resource value: 0x7f0b0023
			public const int btnSave = 2131427363;
			
			// aapt resource value: 0x7f0b0010
			public const int btnSend = 2131427344;
			
			// aapt resource value: 0x7f0b004c
			public const int btnSettings = 2131427404;
			
			// aapt resource value: 0x7f0b0049
			public const int btnVat = 2131427401;
			
			// aapt resource value: 0x7f0b0016
			public const int buttonsLayout = 2131427350;
			
			// aapt resource value: 0x7f0b000d
			public const int calendarView2 = 2131427341;
			
			// aapt resource value: 0x7f0b0017
			public const int callMeBackButton = 2131427351;
			
			// aapt resource value: 0x7f0b0019
			public const int cancelApplication = 2131427353;
			
			// aapt resource value: 0x7f0b001d
			public const int categoryHasNewItems = 2131427357;
			
			// aapt resource value: 0x7f0b001f
			public const int categoryItemsState = 2131427359;
			
			// aapt resource value: 0x7f0b001e
			public const int categoryTitle = 2131427358;
			
			// aapt resource value: 0x7f0b00a8
			public const int citizenship = 2131427496;
			
			// aapt resource value: 0x7f0b00a7
			public const int citizenshipLabel = 2131427495;
			
			// aapt resource value: 0x7f0b00a6
			public const int citizenshipRow = 2131427494;
			
			// aapt resource value: 0x7f0b0046
			public const int claimAmount = 2131427398;
			
			// aapt resource value: 0x7f0b00da
			public const int contentFrame = 2131427546;
			
			// aapt resource value: 0x7f0b0024
			public const int ctlClaim = 2131427364;
			
			// aapt resource value: 0x7f0b0078
			public const int ctlEdit = 2131427448;
			
			// aapt resource value: 0x7f0b004d
			public const int ctlExListBox = 2131427405;
			
			// aapt resource value: 0x7f0b0038
			public const int ctlList = 2131427384;
			
			// aapt resource value: 0x7f0b004b
			public const int ctlReceipts = 2131427403;
			
			// aapt resource value: 0x7f0b00aa
			public const int cvLabel = 2131427498;
			
			// aapt resource value: 0x7f0b00a9
			public const int cvRow = 2131427497;
			
			// aapt resource value: 0x7f0b0013
			public const int dbx_bottom_bar = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int dbx_bottom_bar_cancel_button = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public const int dbx_bottom_bar_ok_button = 2131427349;
			
			// aapt resource value: 0x7f0b0009
			public const int dbx_bottom_space = 2131427337;
			
			// aapt resource value: 0x7f0b0001
			public const int dbx_button_bar = 2131427329;
			
			// aapt resource value: 0x7f0b0000
			public const int dbx_button_container = 2131427328;
			
			// aapt resource value: 0x7f0b0006
			public const int dbx_icon = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int dbx_install_main = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int dbx_install_sub = 2131427336;
			
			// aapt resource value: 0x7f0b0003
			public const int dbx_install_title = 2131427331;
			
			// aapt resource value: 0x7f0b0002
			public const int dbx_main_container = 2131427330;
			
			// aapt resource value: 0x7f0b0004
			public const int dbx_separator = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int dbx_top_space = 2131427333;
			
			// aapt resource value: 0x7f0b0027
			public const int dialog_BoolField = 2131427367;
			
			// aapt resource value: 0x7f0b002a
			public const int dialog_Button = 2131427370;
			
			// aapt resource value: 0x7f0b0034
			public const int dialog_DisclosureField = 2131427380;
			
			// aapt resource value: 0x7f0b002c
			public const int dialog_ImageLeft = 2131427372;
			
			// aapt resource value: 0x7f0b002e
			public const int dialog_ImageRight = 2131427374;
			
			// aapt resource value: 0x7f0b0028
			public const int dialog_LabelField = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public const int dialog_LabelSubtextField = 2131427369;
			
			// aapt resource value: 0x7f0b0032
			public const int dialog_Panel = 2131427378;
			
			// aapt resource value: 0x7f0b0035
			public const int dialog_RadioButtonList = 2131427381;
			
			// aapt resource value: 0x7f0b002d
			public const int dialog_SliderField = 2131427373;
			
			// aapt resource value: 0x7f0b0036
			public const int dialog_Spinner = 2131427382;
			
			// aapt resource value: 0x7f0b002b
			public const int dialog_ValueField = 2131427371;
			
			// aapt resource value: 0x7f0b002f
			public const int dialog_date = 2131427375;
			
			// aapt resource value: 0x7f0b0033
			public const int dialog_progressbar = 2131427379;
			
			// aapt resource value: 0x7f0b0030
			public const int dialog_text = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int dialog_webview = 2131427377;
			
			// aapt resource value: 0x7f0b000c
			public const int divide = 2131427340;
			
			// aapt resource value: 0x7f0b009a
			public const int divider1 = 2131427482;
			
			// aapt resource value: 0x7f0b009d
			public const int divider2 = 2131427485;
			
			// aapt resource value: 0x7f0b00a1
			public const int divider3 = 2131427489;
			
			// aapt resource value: 0x7f0b00a5
			public const int divider4 = 2131427493;
			
			// aapt resource value: 0x7f0b00ab
			public const int divider7 = 2131427499;
			
			// aapt resource value: 0x7f0b00c8
			public const int editCancelButton = 2131427528;
			
			// aapt resource value: 0x7f0b00c7
			public const int editOKButton = 2131427527;
			
			// aapt resource value: 0x7f0b0092
			public const int email = 2131427474;
			
			// aapt resource value: 0x7f0b0091
			public const int emailLabel = 2131427473;
			
			// aapt resource value: 0x7f0b00c1
			public const int empty = 2131427521;
			
			// aapt resource value: 0x7f0b00b3
			public const int empty2 = 2131427507;
			
			// aapt resource value: 0x7f0b00c0
			public const int empty3 = 2131427520;
			
			// aapt resource value: 0x7f0b00ba
			public const int extra = 2131427514;
			
			// aapt resource value: 0x7f0b00b9
			public const int extraLabel = 2131427513;
			
			// aapt resource value: 0x7f0b00b8
			public const int extraRow = 2131427512;
			
			// aapt resource value: 0x7f0b007c
			public const int eyes = 2131427452;
			
			// aapt resource value: 0x7f0b004f
			public const int file_picker_image = 2131427407;
			
			// aapt resource value: 0x7f0b0053
			public const int filterButtonsView = 2131427411;
			
			// aapt resource value: 0x7f0b0099
			public const int firstName = 2131427481;
			
			// aapt resource value: 0x7f0b0098
			public const int firstNameLabel = 2131427480;
			
			// aapt resource value: 0x7f0b00ae
			public const int forgotPasswordText = 2131427502;
			
			// aapt resource value: 0x7f0b0056
			public const int fpsimage = 2131427414;
			
			// aapt resource value: 0x7f0b00c6
			public const int friendEmail = 2131427526;
			
			// aapt resource value: 0x7f0b00c4
			public const int friendName = 2131427524;
			
			// aapt resource value: 0x7f0b0090
			public const int header1 = 2131427472;
			
			// aapt resource value: 0x7f0b0097
			public const int header2 = 2131427479;
			
			// aapt resource value: 0x7f0b000f
			public const int helloLabel = 2131427343;
			
			// aapt resource value: 0x7f0b001b
			public const int iAmInterestedButton = 2131427355;
			
			// aapt resource value: 0x7f0b00c2
			public const int imageView1 = 2131427522;
			
			// aapt resource value: 0x7f0b001c
			public const int itemContentView = 2131427356;
			
			// aapt resource value: 0x7f0b0058
			public const int jobBullet = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public const int jobDate = 2131427417;
			
			// aapt resource value: 0x7f0b0057
			public const int jobDiscloserImage = 2131427415;
			
			// aapt resource value: 0x7f0b005e
			public const int jobExtra = 2131427422;
			
			// aapt resource value: 0x7f0b005d
			public const int jobHeadline = 2131427421;
			
			// aapt resource value: 0x7f0b005a
			public const int jobLocation = 2131427418;
			
			// aapt resource value: 0x7f0b005b
			public const int jobSalary = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public const int jobTitle = 2131427420;
			
			// aapt resource value: 0x7f0b00c5
			public const int labelFriendEmail = 2131427525;
			
			// aapt resource value: 0x7f0b00c3
			public const int labelFriendName = 2131427523;
			
			// aapt resource value: 0x7f0b009c
			public const int lastName = 2131427484;
			
			// aapt resource value: 0x7f0b009b
			public const int lastNameLabel = 2131427483;
			
			// aapt resource value: 0x7f0b0079
			public const int layout = 2131427449;
			
			// aapt resource value: 0x7f0b000a
			public const int layoutCalendar = 2131427338;
			
			// aapt resource value: 0x7f0b0073
			public const int linearLayout1 = 2131427443;
			
			// aapt resource value: 0x7f0b0022
			public const int listView = 2131427362;
			
			// aapt resource value: 0x7f0b0026
			public const int listView1 = 2131427366;
			
			// aapt resource value: 0x7f0b0060
			public const int listView2 = 2131427424;
			
			// aapt resource value: 0x7f0b00a4
			public const int nickname = 2131427492;
			
			// aapt resource value: 0x7f0b00a2
			public const int nicknameBlock = 2131427490;
			
			// aapt resource value: 0x7f0b00a3
			public const int nicknameLabel = 2131427491;
			
			// aapt resource value: 0x7f0b0094
			public const int password = 2131427476;
			
			// aapt resource value: 0x7f0b0093
			public const int passwordLabel = 2131427475;
			
			// aapt resource value: 0x7f0b007b
			public const int perYear = 2131427451;
			
			// aapt resource value: 0x7f0b00a0
			public const int phoneNo = 2131427488;
			
			// aapt resource value: 0x7f0b009f
			public const int phoneNoLabel = 2131427487;
			
			// aapt resource value: 0x7f0b009e
			public const int phoneNumberBlock = 2131427486;
			
			// aapt resource value: 0x7f0b0020
			public const int proceedToItemImage = 2131427360;
			
			// aapt resource value: 0x7f0b0087
			public const int proceedToItemImage1 = 2131427463;
			
			// aapt resource value: 0x7f0b008a
			public const int proceedToItemImage2 = 2131427466;
			
			// aapt resource value: 0x7f0b008e
			public const int proceedToItemImage3 = 2131427470;
			
			// aapt resource value: 0x7f0b00bb
			public const int proceedToItemImage4 = 2131427515;
			
			// aapt resource value: 0x7f0b00bf
			public const int proceedToItemImage5 = 2131427519;
			
			// aapt resource value: 0x7f0b00b7
			public const int proceedToItemImage6 = 2131427511;
			
			// aapt resource value: 0x7f0b00b2
			public const int proceedToItemImage7 = 2131427506;
			
			// aapt resource value: 0x7f0b008f
			public const int profileContainer = 2131427471;
			
			// aapt resource value: 0x7f0b0081
			public const int profileItemEditText = 2131427457;
			
			// aapt resource value: 0x7f0b0082
			public const int profileItemSpinner = 2131427458;
			
			// aapt resource value: 0x7f0b000e
			public const int profileTable2 = 2131427342;
			
			// aapt resource value: 0x7f0b001a
			public const int referAFriendButton = 2131427354;
			
			// aapt resource value: 0x7f0b00ac
			public const int registerWithAgencyButton = 2131427500;
			
			// aapt resource value: 0x7f0b00d2
			public const int registerWithAgencyButton2 = 2131427538;
			
			// aapt resource value: 0x7f0b000b
			public const int screenTitle = 2131427339;
			
			// aapt resource value: 0x7f0b0061
			public const int scrollview = 2131427425;
			
			// aapt resource value: 0x7f0b00cb
			public const int searchMethodButton = 2131427531;
			
			// aapt resource value: 0x7f0b00c9
			public const int searchPropertiesLayout = 2131427529;
			
			// aapt resource value: 0x7f0b00ca
			public const int searchTextField = 2131427530;
			
			// aapt resource value: 0x7f0b007a
			public const int seekbar = 2131427450;
			
			// aapt resource value: 0x7f0b003b
			public const int shiftDescription = 2131427387;
			
			// aapt resource value: 0x7f0b0095
			public const int signInButton = 2131427477;
			
			// aapt resource value: 0x7f0b0096
			public const int signOutButton = 2131427478;
			
			// aapt resource value: 0x7f0b006a
			public const int table = 2131427434;
			
			// aapt resource value: 0x7f0b0068
			public const int table1 = 2131427432;
			
			// aapt resource value: 0x7f0b007d
			public const int tbl = 2131427453;
			
			// aapt resource value: 0x7f0b0039
			public const int tbl1 = 2131427385;
			
			// aapt resource value: 0x7f0b003c
			public const int tbl2 = 2131427388;
			
			// aapt resource value: 0x7f0b004a
			public const int tbl3 = 2131427402;
			
			// aapt resource value: 0x7f0b008d
			public const int textApplications = 2131427469;
			
			// aapt resource value: 0x7f0b0086
			public const int textProfile = 2131427462;
			
			// aapt resource value: 0x7f0b0089
			public const int textVacanciesSettings = 2131427465;
			
			// aapt resource value: 0x7f0b00ce
			public const int textmessage = 2131427534;
			
			// aapt resource value: 0x7f0b00d1
			public const int textmessage2 = 2131427537;
			
			// aapt resource value: 0x7f0b00d4
			public const int titleSalaryRow = 2131427540;
			
			// aapt resource value: 0x7f0b0045
			public const int txtAmount = 2131427397;
			
			// aapt resource value: 0x7f0b003d
			public const int txtDate = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int txtDateValue = 2131427390;
			
			// aapt resource value: 0x7f0b003a
			public const int txtDesc = 2131427386;
			
			// aapt resource value: 0x7f0b0076
			public const int txtLarge = 2131427446;
			
			// aapt resource value: 0x7f0b0077
			public const int txtLarge2 = 2131427447;
			
			// aapt resource value: 0x7f0b0040
			public const int txtPrice = 2131427392;
			
			// aapt resource value: 0x7f0b003f
			public const int txtRec = 2131427391;
			
			// aapt resource value: 0x7f0b0074
			public const int txtSmall = 2131427444;
			
			// aapt resource value: 0x7f0b0075
			public const int txtSmall2 = 2131427445;
			
			// aapt resource value: 0x7f0b0044
			public const int txtTap = 2131427396;
			
			// aapt resource value: 0x7f0b0047
			public const int txtVat = 2131427399;
			
			// aapt resource value: 0x7f0b00ad
			public const int updatebutton = 2131427501;
			
			// aapt resource value: 0x7f0b00d8
			public const int vacanciesListDate = 2131427544;
			
			// aapt resource value: 0x7f0b00d9
			public const int vacanciesListDistance = 2131427545;
			
			// aapt resource value: 0x7f0b00d7
			public const int vacanciesListHeadline = 2131427543;
			
			// aapt resource value: 0x7f0b00d3
			public const int vacanciesListNewItem = 2131427539;
			
			// aapt resource value: 0x7f0b00d6
			public const int vacanciesListSalary = 2131427542;
			
			// aapt resource value: 0x7f0b00d5
			public const int vacanciesListTitle = 2131427541;
			
			// aapt resource value: 0x7f0b0048
			public const int vatAmount = 2131427400;
			
			// aapt resource value: 0x7f0b0021
			public const int widget28 = 2131427361;
			
			// aapt resource value: 0x7f0b0025
			public const int widget29 = 2131427365;
			
			// aapt resource value: 0x7f0b005f
			public const int widget282 = 2131427423;
			
			// aapt resource value: 0x7f0b00db
			public const int Data = 2131427547;
			
			// aapt resource value: 0x7f0b00dc
			public const int DeleteBut = 2131427548;
			
			// aapt resource value: 0x7f0b00dd
			public const int Done = 2131427549;
			
			// aapt resource value: 0x7f0b0400
			public const int Done1 = 2131428352;
			
			// aapt resource value: 0x7f0b00de
			public const int Exp_ButtonExpenses = 2131427550;
			
			// aapt resource value: 0x7f0b00df
			public const int Exp_ButtonSend = 2131427551;
			
			// aapt resource value: 0x7f0b00e0
			public const int LayoutRow1 = 2131427552;
			
			// aapt resource value: 0x7f0b00e1
			public const int LayoutRow2 = 2131427553;
			
			// aapt resource value: 0x7f0b00e2
			public const int LayoutRow3 = 2131427554;
			
			// aapt resource value: 0x7f0b00e3
			public const int ListTitle = 2131427555;
			
			// aapt resource value: 0x7f0b00e4
			public const int ListView02 = 2131427556;
			
			// aapt resource value: 0x7f0b00e5
			public const int Name = 2131427557;
			
			// aapt resource value: 0x7f0b00e6
			public const int brandname = 2131427558;
			
			// aapt resource value: 0x7f0b0401
			public const int btn = 2131428353;
			
			// aapt resource value: 0x7f0b00e7
			public const int btnInterested = 2131427559;
			
			// aapt resource value: 0x7f0b00e8
			public const int btnMain2 = 2131427560;
			
			// aapt resource value: 0x7f0b00e9
			public const int btnMain3 = 2131427561;
			
			// aapt resource value: 0x7f0b00ea
			public const int btnMain4 = 2131427562;
			
			// aapt resource value: 0x7f0b00eb
			public const int btnMain5 = 2131427563;
			
			// aapt resource value: 0x7f0b00ec
			public const int button1 = 2131427564;
			
			// aapt resource value: 0x7f0b00ed
			public const int buttonPage = 2131427565;
			
			// aapt resource value: 0x7f0b00ee
			public const int buttonreg = 2131427566;
			
			// aapt resource value: 0x7f0b00ef
			public const int buttons = 2131427567;
			
			// aapt resource value: 0x7f0b00f0
			public const int calcbtn = 2131427568;
			
			// aapt resource value: 0x7f0b00f1
			public const int calendarView = 2131427569;
			
			// aapt resource value: 0x7f0b00f2
			public const int calendar_month_view = 2131427570;
			
			// aapt resource value: 0x7f0b00f3
			public const int citizen = 2131427571;
			
			// aapt resource value: 0x7f0b00f4
			public const int citizentitle = 2131427572;
			
			// aapt resource value: 0x7f0b00f5
			public const int cv = 2131427573;
			
			// aapt resource value: 0x7f0b00f6
			public const int cvspace = 2131427574;
			
			// aapt resource value: 0x7f0b00f7
			public const int date = 2131427575;
			
			// aapt resource value: 0x7f0b00f8
			public const int editTextfilter = 2131427576;
			
			// aapt resource value: 0x7f0b00f9
			public const int elvExpandable = 2131427577;
			
			// aapt resource value: 0x7f0b00fa
			public const int emailtitle = 2131427578;
			
			// aapt resource value: 0x7f0b00fb
			public const int expandableListView1 = 2131427579;
			
			// aapt resource value: 0x7f0b00fc
			public const int extrabtn = 2131427580;
			
			// aapt resource value: 0x7f0b00fd
			public const int first = 2131427581;
			
			// aapt resource value: 0x7f0b00fe
			public const int firsttitle = 2131427582;
			
			// aapt resource value: 0x7f0b00ff
			public const int image2 = 2131427583;
			
			// aapt resource value: 0x7f0b0100
			public const int imageButton1 = 2131427584;
			
			// aapt resource value: 0x7f0b0101
			public const int imageButton2 = 2131427585;
			
			// aapt resource value: 0x7f0b0102
			public const int imageCount = 2131427586;
			
			// aapt resource value: 0x7f0b0103
			public const int imageIcon = 2131427587;
			
			// aapt resource value: 0x7f0b0104
			public const int imageOn = 2131427588;
			
			// aapt resource value: 0x7f0b0105
			public const int imageView = 2131427589;
			
			// aapt resource value: 0x7f0b0106
			public const int imageView10 = 2131427590;
			
			// aapt resource value: 0x7f0b0107
			public const int imageView11 = 2131427591;
			
			// aapt resource value: 0x7f0b0108
			public const int imageView2 = 2131427592;
			
			// aapt resource value: 0x7f0b0109
			public const int imageView3 = 2131427593;
			
			// aapt resource value: 0x7f0b010a
			public const int imageView4 = 2131427594;
			
			// aapt resource value: 0x7f0b010b
			public const int imageView6 = 2131427595;
			
			// aapt resource value: 0x7f0b010c
			public const int img = 2131427596;
			
			// aapt resource value: 0x7f0b010d
			public const int job = 2131427597;
			
			// aapt resource value: 0x7f0b010e
			public const int joblistView1 = 2131427598;
			
			// aapt resource value: 0x7f0b010f
			public const int knit = 2131427599;
			
			// aapt resource value: 0x7f0b0110
			public const int last = 2131427600;
			
			// aapt resource value: 0x7f0b0111
			public const int lasttitle = 2131427601;
			
			// aapt resource value: 0x7f0b0112
			public const int line = 2131427602;
			
			// aapt resource value: 0x7f0b0113
			public const int location = 2131427603;
			
			// aapt resource value: 0x7f0b0114
			public const int menu_settings = 2131427604;
			
			// aapt resource value: 0x7f0b0115
			public const int myListView1 = 2131427605;
			
			// aapt resource value: 0x7f0b0402
			public const int myTextView1 = 2131428354;
			
			// aapt resource value: 0x7f0b0116
			public const int myprofile = 2131427606;
			
			// aapt resource value: 0x7f0b0117
			public const int newsDate = 2131427607;
			
			// aapt resource value: 0x7f0b0118
			public const int newsIsRead = 2131427608;
			
			// aapt resource value: 0x7f0b0119
			public const int newsTitle = 2131427609;
			
			// aapt resource value: 0x7f0b011a
			public const int nickrow = 2131427610;
			
			// aapt resource value: 0x7f0b011b
			public const int nicktitle = 2131427611;
			
			// aapt resource value: 0x7f0b011c
			public const int not = 2131427612;
			
			// aapt resource value: 0x7f0b011d
			public const int passwordtitle = 2131427613;
			
			// aapt resource value: 0x7f0b011e
			public const int phone = 2131427614;
			
			// aapt resource value: 0x7f0b011f
			public const int phonetitle = 2131427615;
			
			// aapt resource value: 0x7f0b0120
			public const int profiletitle = 2131427616;
			
			// aapt resource value: 0x7f0b0121
			public const int ratettedit = 2131427617;
			
			// aapt resource value: 0x7f0b0122
			public const int register = 2131427618;
			
			// aapt resource value: 0x7f0b0403
			public const int relTop = 2131428355;
			
			// aapt resource value: 0x7f0b0123
			public const int scrollView1 = 2131427619;
			
			// aapt resource value: 0x7f0b0404
			public const int sd_shift_delete = 2131428356;
			
			// aapt resource value: 0x7f0b0124
			public const int searchbutton = 2131427620;
			
			// aapt resource value: 0x7f0b0125
			public const int searcheditText = 2131427621;
			
			// aapt resource value: 0x7f0b0126
			public const int searchlistView1 = 2131427622;
			
			// aapt resource value: 0x7f0b0405
			public const int shiftcancel = 2131428357;
			
			// aapt resource value: 0x7f0b0406
			public const int shiftcommit = 2131428358;
			
			// aapt resource value: 0x7f0b0127
			public const int signin = 2131427623;
			
			// aapt resource value: 0x7f0b0128
			public const int signout = 2131427624;
			
			// aapt resource value: 0x7f0b0129
			public const int splash = 2131427625;
			
			// aapt resource value: 0x7f0b012a
			public const int ss = 2131427626;
			
			// aapt resource value: 0x7f0b0407
			public const int textView = 2131428359;
			
			// aapt resource value: 0x7f0b012b
			public const int textView0 = 2131427627;
			
			// aapt resource value: 0x7f0b012c
			public const int textView1 = 2131427628;
			
			// aapt resource value: 0x7f0b012d
			public const int textView10 = 2131427629;
			
			// aapt resource value: 0x7f0b012e
			public const int textView11 = 2131427630;
			
			// aapt resource value: 0x7f0b012f
			public const int textView12 = 2131427631;
			
			// aapt resource value: 0x7f0b0130
			public const int textView2 = 2131427632;
			
			// aapt resource value: 0x7f0b0131
			public const int textView3 = 2131427633;
			
			// aapt resource value: 0x7f0b0132
			public const int textView4 = 2131427634;
			
			// aapt resource value: 0x7f0b0133
			public const int textView8 = 2131427635;
			
			// aapt resource value: 0x7f0b0134
			public const int textView9 = 2131427636;
			
			// aapt resource value: 0x7f0b0135
			public const int textViewX = 2131427637;
			
			// aapt resource value: 0x7f0b0136
			public const int textViewname = 2131427638;
			
			// aapt resource value: 0x7f0b0137
			public const int tigers = 2131427639;
			
			// aapt resource value: 0x7f0b0138
			public const int title = 2131427640;
			
			// aapt resource value: 0x7f0b0139
			public const int title_bar_left_menu = 2131427641;
			
			// aapt resource value: 0x7f0b013a
			public const int title_bar_right_menu = 2131427642;
			
			// aapt resource value: 0x7f0b013b
			public const int togglerow = 2131427643;
			
			// aapt resource value: 0x7f0b013c
			public const int tv_GroupName = 2131427644;
			
			// aapt resource value: 0x7f0b013d
			public const int tv_SubGroupIDKeyword = 2131427645;
			
			// aapt resource value: 0x7f0b013e
			public const int tv_SubGroupIDValue = 2131427646;
			
			// aapt resource value: 0x7f0b013f
			public const int tv_TotalProfit = 2131427647;
			
			// aapt resource value: 0x7f0b0140
			public const int update = 2131427648;
			
			// aapt resource value: 0x7f0b0141
			public const int viewTint = 2131427649;
			
			// aapt resource value: 0x7f0b0142
			public const int viewapplications = 2131427650;
			
			// aapt resource value: 0x7f0b0408
			public const int viewheadbg = 2131428360;
			
			// aapt resource value: 0x7f0b0143
			public const int webView1 = 2131427651;
			
			// aapt resource value: 0x7f0b0144
			public const int webView2 = 2131427652;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer
		{
			
			// aapt resource value: 0x7f060000
			public const int dbx_max_action_buttons = 2131099648;
			
			// aapt resource value: 0x7f060003
			public const int maxRange = 2131099651;
			
			// aapt resource value: 0x7f060001
			public const int nAgency = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int nLayout = 2131099650;
			
			// aapt resource value: 0x7f060004
			public const int maxDistance2 = 2131099652;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int app_store_interstitial = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int availability = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int bottom_bar_light = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int bottom_buttons_light = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int button_plain_item = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int category_row = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int citview = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int claimdetails = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int contactlist_row = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int cv = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int dialog_boolfieldleft = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int dialog_boolfieldright = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int dialog_boolfieldsubleft = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int dialog_boolfieldsubright = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int dialog_button = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int dialog_datefield = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int dialog_fieldsetlabel = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int dialog_floatimage = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int dialog_labelfieldbelow = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int dialog_labelfieldright = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int dialog_newsitem = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int dialog_onofffieldright = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int dialog_panel = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int dialog_progressbar = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int dialog_root = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int dialog_selectfieldbelow = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int dialog_selectlist = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int dialog_selectlistfield = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int dialog_textarea = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int dialog_textfieldbelow = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int dialog_textfieldrighlarge = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int dialog_textfieldright = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int DialogMain = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int editexpense = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int expenselist = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int expenses = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int FileLayout = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int filelist = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int filter_item = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int FPSLayout = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int IndCatAt = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int Industry_row = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int Job_item_row = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Job_item_row2 = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int job_item_row3 = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int joblist = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int joblist_item = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int jobtype_row = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int Layout1 = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int Layout1Spencer = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Layout2 = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int Layout3 = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int Layout4 = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int Layout5 = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int Layout6 = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int Layout_single6_text = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int Layout_single_6 = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int linkedin_view = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int list_item = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int ListControl_ChildItem = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int ListControl_Group = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int ListControl_Group_Expense = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int ListControl_Item = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int Main = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int main_filter = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int MainA = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int newsabout_row = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int paye = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int plain_item = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int plain_item_Interest = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int profile_item_edit = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int profile_settings = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int profile_settings_rig = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int profilefranks = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int profilelayout1 = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int qrcode = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int refer = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int search_item = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int shiftcalendar = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int showreceipt = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int social_login = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int vacancies_list_row = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int zxingscanneractivitylayout = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int zxingscannerfragmentlayout = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int Bizz = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int CategoryItem = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int Contact = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int CustomJobListItem = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int CustomJobListItem0 = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int CustomJobListItem2 = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int CustomListItem = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int ExpHeader = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int ExpHeader1 = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int ExpHeader2 = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int FilterItem = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int ImageAndText = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int ImageOnOff = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int ImageOnOffCount = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int ImageView = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int NewsItem = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int SavedView = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int Setting = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int Setting3049 = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int ShiftCalendar = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int TigerTraining = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int activity_main = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int activity_main2 = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int activity_main3 = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int activity_main4 = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int activity_main6 = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int activity_main8 = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int activity_main9 = 2130903151;
			
			// aapt resource value: 0x7f030b00
			public const int agencyjobitem = 2130905856;
			
			// aapt resource value: 0x7f030070
			public const int authdrop = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int candidate_detail = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int contacts = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int fileview = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int jobapps = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int listViewScreen = 2130903157;
			
			// aapt resource value: 0x7f030400
			public const int multilinelistitem = 2130904064;
			
			// aapt resource value: 0x7f030076
			public const int newsitemview = 2130903158;
			
			// aapt resource value: 0x7f030401
			public const int newworkentry = 2130904065;
			
			// aapt resource value: 0x7f030600
			public const int position = 2130904576;
			
			// aapt resource value: 0x7f030077
			public const int profile = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int profile_view = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int search = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int sociallinks = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int splash = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int splash2 = 2130903164;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f08009b
			public const int AppName = 2131230875;
			
			// aapt resource value: 0x7f080075
			public const int Availability = 2131230837;
			
			// aapt resource value: 0x7f08005e
			public const int Availability0 = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public const int Availability1 = 2131230815;
			
			// aapt resource value: 0x7f080060
			public const int Availability2 = 2131230816;
			
			// aapt resource value: 0x7f080098
			public const int ButtonColor = 2131230872;
			
			// aapt resource value: 0x7f080086
			public const int Categories = 2131230854;
			
			// aapt resource value: 0x7f080072
			public const int Citizenship = 2131230834;
			
			// aapt resource value: 0x7f080082
			public const int ConnexDate = 2131230850;
			
			// aapt resource value: 0x7f080080
			public const int ConnexExtraDetails = 2131230848;
			
			// aapt resource value: 0x7f080081
			public const int ConnexLocation = 2131230849;
			
			// aapt resource value: 0x7f080083
			public const int ConnexTitle = 2131230851;
			
			// aapt resource value: 0x7f08007d
			public const int Coordinates = 2131230845;
			
			// aapt resource value: 0x7f08007c
			public const int Country = 2131230844;
			
			// aapt resource value: 0x7f080071
			public const int EditProfile = 2131230833;
			
			// aapt resource value: 0x7f080073
			public const int Email = 2131230835;
			
			// aapt resource value: 0x7f08007e
			public const int ExtraDetails = 2131230846;
			
			// aapt resource value: 0x7f08006b
			public const int FirstName = 2131230827;
			
			// aapt resource value: 0x7f08006a
			public const int FriendEmail = 2131230826;
			
			// aapt resource value: 0x7f080069
			public const int FriendName = 2131230825;
			
			// aapt resource value: 0x7f080097
			public const int HeadlineColor = 2131230871;
			
			// aapt resource value: 0x7f080084
			public const int HideEmptyCategoriesJobs = 2131230852;
			
			// aapt resource value: 0x7f080085
			public const int HideEmptyCategoriesNews = 2131230853;
			
			// aapt resource value: 0x7f080076
			public const int HomeLocation = 2131230838;
			
			// aapt resource value: 0x7f080079
			public const int IHaveWorkPermit = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public const int IRequireSponsorship = 2131230842;
			
			// aapt resource value: 0x7f080087
			public const int Industries = 2131230855;
			
			// aapt resource value: 0x7f08007f
			public const int J4ExtraDetails = 2131230847;
			
			// aapt resource value: 0x7f08005a
			public const int JobType1 = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public const int JobType2 = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int JobType4 = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int JobType8 = 2131230813;
			
			// aapt resource value: 0x7f08006c
			public const int LastName = 2131230828;
			
			// aapt resource value: 0x7f08008a
			public const int MaxDistance = 2131230858;
			
			// aapt resource value: 0x7f080094
			public const int MenuColor = 2131230868;
			
			// aapt resource value: 0x7f080088
			public const int MinSalary = 2131230856;
			
			// aapt resource value: 0x7f080070
			public const int NewProfile = 2131230832;
			
			// aapt resource value: 0x7f08006e
			public const int Nickname = 2131230830;
			
			// aapt resource value: 0x7f080074
			public const int Password = 2131230836;
			
			// aapt resource value: 0x7f08006d
			public const int PhoneNo = 2131230829;
			
			// aapt resource value: 0x7f08007b
			public const int Postcode = 2131230843;
			
			// aapt resource value: 0x7f08006f
			public const int ProfileLogin = 2131230831;
			
			// aapt resource value: 0x7f08008d
			public const int SigninWith = 2131230861;
			
			// aapt resource value: 0x7f080091
			public const int SigninWith2 = 2131230865;
			
			// aapt resource value: 0x7f08008c
			public const int Sounds = 2131230860;
			
			// aapt resource value: 0x7f080096
			public const int TextColor = 2131230870;
			
			// aapt resource value: 0x7f080092
			public const int TintColor = 2131230866;
			
			// aapt resource value: 0x7f080099
			public const int TitleColor = 2131230873;
			
			// aapt resource value: 0x7f080089
			public const int Unlimited = 2131230857;
			
			// aapt resource value: 0x7f08008b
			public const int UpdateInterval = 2131230859;
			
			// aapt resource value: 0x7f080061
			public const int UpdateInterval0 = 2131230817;
			
			// aapt resource value: 0x7f080062
			public const int UpdateInterval1 = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int UpdateInterval2 = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int UpdateInterval3 = 2131230820;
			
			// aapt resource value: 0x7f080065
			public const int UpdateInterval4 = 2131230821;
			
			// aapt resource value: 0x7f080066
			public const int UpdateInterval5 = 2131230822;
			
			// aapt resource value: 0x7f080067
			public const int UpdateInterval6 = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int UpdateInterval7 = 2131230824;
			
			// aapt resource value: 0x7f080095
			public const int WindowColor = 2131230869;
			
			// aapt resource value: 0x7f080093
			public const int WindowColorA = 2131230867;
			
			// aapt resource value: 0x7f080077
			public const int YourCVs = 2131230839;
			
			// aapt resource value: 0x7f080078
			public const int YourDocuments = 2131230840;
			
			// aapt resource value: 0x7f08000c
			public const int agencyJson = 2131230732;
			
			// aapt resource value: 0x7f080016
			public const int allWordsSearch = 2131230742;
			
			// aapt resource value: 0x7f080015
			public const int anyWordSearch = 2131230741;
			
			// aapt resource value: 0x7f08000b
			public const int app_name = 2131230731;
			
			// aapt resource value: 0x7f080023
			public const int btnAddCV = 2131230755;
			
			// aapt resource value: 0x7f080028
			public const int btnAddDocument = 2131230760;
			
			// aapt resource value: 0x7f080019
			public const int btnApplyForVacancy = 2131230745;
			
			// aapt resource value: 0x7f080018
			public const int btnCallMeBack = 2131230744;
			
			// aapt resource value: 0x7f080021
			public const int btnCancel = 2131230753;
			
			// aapt resource value: 0x7f08001a
			public const int btnCancelApplication = 2131230746;
			
			// aapt resource value: 0x7f080017
			public const int btnClose = 2131230743;
			
			// aapt resource value: 0x7f080022
			public const int btnGetHomeLocation = 2131230754;
			
			// aapt resource value: 0x7f08001c
			public const int btnIAmInterested = 2131230748;
			
			// aapt resource value: 0x7f080025
			public const int btnNo = 2131230757;
			
			// aapt resource value: 0x7f080020
			public const int btnOK = 2131230752;
			
			// aapt resource value: 0x7f080027
			public const int btnPick = 2131230759;
			
			// aapt resource value: 0x7f08001b
			public const int btnReferAFriend = 2131230747;
			
			// aapt resource value: 0x7f080029
			public const int btnRegisterDocuments = 2131230761;
			
			// aapt resource value: 0x7f08001d
			public const int btnRegisterWithAgency = 2131230749;
			
			// aapt resource value: 0x7f08008e
			public const int btnRegisterWithAgencyWebSite = 2131230862;
			
			// aapt resource value: 0x7f080800
			public const int btnSettings = 2131232768;
			
			// aapt resource value: 0x7f08001e
			public const int btnSignIn = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int btnSignOut = 2131230751;
			
			// aapt resource value: 0x7f080026
			public const int btnTake = 2131230758;
			
			// aapt resource value: 0x7f08002a
			public const int btnUpdate = 2131230762;
			
			// aapt resource value: 0x7f080024
			public const int btnYes = 2131230756;
			
			// aapt resource value: 0x7f08008f
			public const int crashToastText = 2131230863;
			
			// aapt resource value: 0x7f080002
			public const int dbx_install = 2131230722;
			
			// aapt resource value: 0x7f080004
			public const int dbx_install_button_cancel = 2131230724;
			
			// aapt resource value: 0x7f080003
			public const int dbx_install_button_ok = 2131230723;
			
			// aapt resource value: 0x7f080000
			public const int dbx_install_main = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int dbx_install_sub = 2131230721;
			
			// aapt resource value: 0x7f080007
			public const int dbx_update = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int dbx_update_button_ok = 2131230728;
			
			// aapt resource value: 0x7f080005
			public const int dbx_update_main = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int dbx_update_sub = 2131230726;
			
			// aapt resource value: 0x7f080011
			public const int downloadAssetsUrl = 2131230737;
			
			// aapt resource value: 0x7f080014
			public const int downloadButton = 2131230740;
			
			// aapt resource value: 0x7f08009a
			public const int dropboxAppKey = 2131230874;
			
			// aapt resource value: 0x7f080013
			public const int errorLoadingMessage = 2131230739;
			
			// aapt resource value: 0x7f080009
			public const int library_name = 2131230729;
			
			// aapt resource value: 0x7f080012
			public const int loadingMessage = 2131230738;
			
			// aapt resource value: 0x7f080043
			public const int msgApplyRegistrationRequired = 2131230787;
			
			// aapt resource value: 0x7f08003b
			public const int msgApplyingDialog = 2131230779;
			
			// aapt resource value: 0x7f080042
			public const int msgCallMeRegistrationRequired = 2131230786;
			
			// aapt resource value: 0x7f080036
			public const int msgCallbackRequestOK = 2131230774;
			
			// aapt resource value: 0x7f08003c
			public const int msgCancellingApplicationDialog = 2131230780;
			
			// aapt resource value: 0x7f08002b
			public const int msgDeleteCVRegistrationRequired = 2131230763;
			
			// aapt resource value: 0x7f08003f
			public const int msgDeletingCVDialog = 2131230783;
			
			// aapt resource value: 0x7f080041
			public const int msgDeletingDocumentDialog = 2131230785;
			
			// aapt resource value: 0x7f080035
			public const int msgErrorRequiredCitizenship = 2131230773;
			
			// aapt resource value: 0x7f08002f
			public const int msgErrorRequiredEmail = 2131230767;
			
			// aapt resource value: 0x7f080031
			public const int msgErrorRequiredFirstName = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int msgErrorRequiredLastName = 2131230770;
			
			// aapt resource value: 0x7f080030
			public const int msgErrorRequiredName = 2131230768;
			
			// aapt resource value: 0x7f080033
			public const int msgErrorRequiredPassword = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int msgErrorRequiredPhone = 2131230772;
			
			// aapt resource value: 0x7f08002e
			public const int msgErrorSignInRequireEmailAndPassword = 2131230766;
			
			// aapt resource value: 0x7f08002d
			public const int msgForgotPassword = 2131230765;
			
			// aapt resource value: 0x7f08002c
			public const int msgForgotPasswordOkFMT = 2131230764;
			
			// aapt resource value: 0x7f080044
			public const int msgInterestedRegistrationRequired = 2131230788;
			
			// aapt resource value: 0x7f080037
			public const int msgInterestedRequestOK = 2131230775;
			
			// aapt resource value: 0x7f080045
			public const int msgReferRegistrationRequired = 2131230789;
			
			// aapt resource value: 0x7f08003d
			public const int msgReferringDialog = 2131230781;
			
			// aapt resource value: 0x7f08003a
			public const int msgRegisteringDialog = 2131230778;
			
			// aapt resource value: 0x7f080047
			public const int msgRegistrationRequiredGlobal = 2131230791;
			
			// aapt resource value: 0x7f080046
			public const int msgRegistrationSuggested = 2131230790;
			
			// aapt resource value: 0x7f080039
			public const int msgRetrievingPasswordDialog = 2131230777;
			
			// aapt resource value: 0x7f080038
			public const int msgSigningInDialog = 2131230776;
			
			// aapt resource value: 0x7f08003e
			public const int msgUploadingCVDialog = 2131230782;
			
			// aapt resource value: 0x7f080040
			public const int msgUploadingDocumentDialog = 2131230784;
			
			// aapt resource value: 0x7f08000e
			public const int newCategoryEntries = 2131230734;
			
			// aapt resource value: 0x7f08000d
			public const int noCategoryEntries = 2131230733;
			
			// aapt resource value: 0x7f08000f
			public const int oldCategoryEntries = 2131230735;
			
			// aapt resource value: 0x7f08000a
			public const int resourcePostfix = 2131230730;
			
			// aapt resource value: 0x7f08004f
			public const int screenTitleAboutContacts = 2131230799;
			
			// aapt resource value: 0x7f080055
			public const int screenTitleCVs = 2131230805;
			
			// aapt resource value: 0x7f08004a
			public const int screenTitleCurrentVacancies = 2131230794;
			
			// aapt resource value: 0x7f080050
			public const int screenTitleGeneralSettings = 2131230800;
			
			// aapt resource value: 0x7f08004b
			public const int screenTitleJobApplications = 2131230795;
			
			// aapt resource value: 0x7f080059
			public const int screenTitleManageShifts = 2131230809;
			
			// aapt resource value: 0x7f080053
			public const int screenTitleNewsEventsOffers = 2131230803;
			
			// aapt resource value: 0x7f08004c
			public const int screenTitleProfileAndSettings = 2131230796;
			
			// aapt resource value: 0x7f080054
			public const int screenTitleReferAFriend = 2131230804;
			
			// aapt resource value: 0x7f080058
			public const int screenTitleSearchVacancies = 2131230808;
			
			// aapt resource value: 0x7f080056
			public const int screenTitleSelectCV = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int screenTitleSelectUserDocument = 2131230807;
			
			// aapt resource value: 0x7f080052
			public const int screenTitleVacancyFilters = 2131230802;
			
			// aapt resource value: 0x7f080051
			public const int screenTitleVacancyFiltersRig = 2131230801;
			
			// aapt resource value: 0x7f08004d
			public const int screenTitleYourProfile = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public const int screenTitleYourProfileRig = 2131230798;
			
			// aapt resource value: 0x7f080049
			public const int sectionFilters = 2131230793;
			
			// aapt resource value: 0x7f080048
			public const int sectionSettings = 2131230792;
			
			// aapt resource value: 0x7f080010
			public const int serviceUrl = 2131230736;
			
			// aapt resource value: 0x7f080090
			public const int signincapt = 2131230864;
			
			// aapt resource value: 0x7f08009c
			public const int BodyColor = 2131230876;
			
			// aapt resource value: 0x7f08009d
			public const int Close = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int NoThanks = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int OK = 2131230879;
			
			// aapt resource value: 0x7f0800a0
			public const int Ok = 2131230880;
			
			// aapt resource value: 0x7f0800a1
			public const int YesPlease = 2131230881;
			
			// aapt resource value: 0x7f0800a2
			public const int _OK = 2131230882;
			
			// aapt resource value: 0x7f0800a3
			public const int buttons = 2131230883;
			
			// aapt resource value: 0x7f0800a4
			public const int cancel = 2131230884;
			
			// aapt resource value: 0x7f0800a5
			public const int citizenship = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int delete = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public const int email = 2131230887;
			
			// aapt resource value: 0x7f0800a8
			public const int extra2btn = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public const int extrabtn = 2131230889;
			
			// aapt resource value: 0x7f0800aa
			public const int first = 2131230890;
			
			// aapt resource value: 0x7f0800ab
			public const int last = 2131230891;
			
			// aapt resource value: 0x7f0800ac
			public const int nick = 2131230892;
			
			// aapt resource value: 0x7f0800ad
			public const int no = 2131230893;
			
			// aapt resource value: 0x7f0800ae
			public const int notsigned = 2131230894;
			
			// aapt resource value: 0x7f0800af
			public const int ok = 2131230895;
			
			// aapt resource value: 0x7f0800b0
			public const int password = 2131230896;
			
			// aapt resource value: 0x7f0800b1
			public const int phone = 2131230897;
			
			// aapt resource value: 0x7f0800b2
			public const int pic = 2131230898;
			
			// aapt resource value: 0x7f0800b3
			public const int pick = 2131230899;
			
			// aapt resource value: 0x7f0800b4
			public const int pickpicture = 2131230900;
			
			// aapt resource value: 0x7f0800b5
			public const int signed = 2131230901;
			
			// aapt resource value: 0x7f0800b6
			public const int signin = 2131230902;
			
			// aapt resource value: 0x7f0800b7
			public const int signout = 2131230903;
			
			// aapt resource value: 0x7f0800b8
			public const int signup = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public const int sociallinks = 2131230905;
			
			// aapt resource value: 0x7f0800ba
			public const int sociallinksreglink = 2131230906;
			
			// aapt resource value: 0x7f0800bb
			public const int sociallinkstxt = 2131230907;
			
			// aapt resource value: 0x7f0800bc
			public const int sociallinkstxt1 = 2131230908;
			
			// aapt resource value: 0x7f0800bd
			public const int strCancel = 2131230909;
			
			// aapt resource value: 0x7f0800be
			public const int strYes = 2131230910;
			
			// aapt resource value: 0x7f0800bf
			public const int takepicture = 2131230911;
			
			// aapt resource value: 0x7f0800c0
			public const int title = 2131230912;
			
			// aapt resource value: 0x7f0800c1
			public const int update = 2131230913;
			
			// aapt resource value: 0x7f0800c2
			public const int yes = 2131230914;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f090000
			public const int AppBaseTheme = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int AppTheme = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int BottomBar = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int BottomBarContainer = 2131296259;
			
			// aapt resource value: 0x7f090005
			public const int CommonButtonGreen = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int CommonButtonLightGray = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int Theme_Splash = 2131296263;
			
			// aapt resource value: 0x7f090004
			public const int _CommonButtonBase = 2131296260;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
