#pragma warning disable 1591

namespace PowerSIGNAL
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::Xamarin.InAppBilling.Resource.String.library_name = global::PowerSIGNAL.Resource.String.library_name;
		}

		public class Array
		{
			
			// aapt resource value: 0x7f010000
			public const int pref_orientation_names = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int pref_orientation_values = 2130771969;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public class Attribute
		{
			
			// aapt resource value: 0x7f020000
			public const int adSize = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int adSizes = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int adUnitId = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int font = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int fontProviderAuthority = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int fontProviderCerts = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int fontProviderFetchStrategy = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int fontProviderFetchTimeout = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int fontProviderPackage = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int fontProviderQuery = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int fontStyle = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int fontWeight = 2130837515;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Boolean
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_embed_tabs = 2130903040;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f040000
			public const int aqua = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int black = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int blue = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int blue_sky = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int dark_orange = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int gainsboro = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int green_dark = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int light_gray = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int notification_action_color_filter = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int notification_icon_bg_color = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int notification_material_background_media_default_color = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int primary_text_default_material_dark = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int red = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int red_dark = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int ripple_material_light = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int secondary_text_default_material_dark = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int secondary_text_default_material_light = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int white = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int white_smoke = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int yellow = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int goodTextColor = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int questionableTextColor = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int warningTextColor = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int weakTextColor = 2130968599;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Dimension
		{
			
			// aapt resource value: 0x7f050000
			public const int compat_button_inset_horizontal_material = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int compat_button_inset_vertical_material = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int compat_button_padding_horizontal_material = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int compat_button_padding_vertical_material = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int compat_control_corner_material = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int notification_action_icon_size = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int notification_action_text_size = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int notification_big_circle_margin = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int notification_content_margin_start = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int notification_large_icon_height = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int notification_large_icon_width = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int notification_main_column_padding_top = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int notification_media_narrow_margin = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int notification_right_icon_size = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int notification_right_side_padding_top = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int notification_small_icon_background_padding = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int notification_small_icon_size_as_large = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int notification_subtext_size = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int notification_top_pad = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int notification_top_pad_large_text = 2131034131;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f060000
			public const int app = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int foto_small = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int ic_add_shopping_cart_white_24dp = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int ic_add_shopping_cart_white_48dp = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int ic_info_outline_white_24dp = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int ic_info_outline_white_48dp = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int ic_settings_white_24dp = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int ic_settings_white_48dp = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int license_day = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int license_full = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int license_week = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int license_year = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int notification_action_background = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int notification_bg = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int notification_bg_low = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int notification_bg_low_normal = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int notification_bg_low_pressed = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int notification_bg_normal = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int notification_bg_normal_pressed = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int notification_icon_background = 2131099667;
			
			// aapt resource value: 0x7f060014
			public const int notification_template_icon_bg = 2131099668;
			
			// aapt resource value: 0x7f060015
			public const int notification_template_icon_low_bg = 2131099669;
			
			// aapt resource value: 0x7f060016
			public const int notification_tile_bg = 2131099670;
			
			// aapt resource value: 0x7f060017
			public const int notify_panel_notification_icon_bg = 2131099671;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f070005
			public const int action0 = 2131165189;
			
			// aapt resource value: 0x7f07000a
			public const int actions = 2131165194;
			
			// aapt resource value: 0x7f070006
			public const int action_container = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int action_divider = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int action_image = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int action_text = 2131165193;
			
			// aapt resource value: 0x7f07000b
			public const int @async = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int blocking = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int btnBlue = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int btnConnect = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int btnLicenseDayRequest = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int btnLicenseFullBuy = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int btnLicenseTrialRequest = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int btnLicenseWeekBuy = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int btnLicenseYearBuy = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int btnPoleDance_Reset = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int btnPoleDance_Send = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int btnPoleDance_Start = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int btnRed = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int btnScan = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int btnTimerStart = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int btnTimerStop = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int btnTimerUni1 = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int btnTimerUni2 = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int btnWhite = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int btnWhite1 = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int btnWhite2 = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int btnWhite3 = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int btnWhite4 = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int btnYellow = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int cancel_action = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int chronometer = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int edtHost = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int end_padder = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int forever = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int icon = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int icon_group = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int imageView1 = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int imgLicenseDay = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int imgLicenseFull = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int imgLicenseTrial = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int imgLicenseWeek = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int imgLicenseYear = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int info = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int italic = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int lblAppName = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int lblAppVersion = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int lblCompetitor = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int lblFunctionShort = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int lblHost = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int lblLicenseDayDescription = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int lblLicenseDayOk = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int lblLicenseDayPreparing = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int lblLicenseDayPrice = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int lblLicenseDayTitle = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int lblLicenseFullDescription = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int lblLicenseFullOk = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int lblLicenseFullPrice = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int lblLicenseFullTitle = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int lblLicenseInfo = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int lblLicenseName = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int lblLicenseTrialDescription = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int lblLicenseTrialOk = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int lblLicenseTrialPrice = 2131165252;
			
			// aapt resource value: 0x7f070045
			public const int lblLicenseTrialTitle = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int lblLicenseWeekDescription = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int lblLicenseWeekOk = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int lblLicenseWeekPreparing = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int lblLicenseWeekPrice = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int lblLicenseWeekTitle = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int lblLicenseYearDescription = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int lblLicenseYearOk = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int lblLicenseYearPreparing = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int lblLicenseYearPrice = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public const int lblLicenseYearTitle = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int lblPeriod = 2131165264;
			
			// aapt resource value: 0x7f070051
			public const int lblPrivacyPolicy = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int lblStatus = 2131165266;
			
			// aapt resource value: 0x7f070053
			public const int lblWeight = 2131165267;
			
			// aapt resource value: 0x7f070054
			public const int line1 = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int line3 = 2131165269;
			
			// aapt resource value: 0x7f070056
			public const int linearLayout1 = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int linearLayout2 = 2131165271;
			
			// aapt resource value: 0x7f070000
			public const int MainMenu_about = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int MainMenu_buy = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int MainMenu_group1 = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int MainMenu_group2 = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int MainMenu_settings = 2131165188;
			
			// aapt resource value: 0x7f070058
			public const int media_actions = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int normal = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int notification_background = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int notification_main_column = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int notification_main_column_container = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int pnlButtons = 2131165277;
			
			// aapt resource value: 0x7f07005e
			public const int pnlButtons2 = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int pnlButtons3 = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int pnlButtonsColors = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int pnlButtonsPoints1 = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int pnlButtonsPoints2 = 2131165282;
			
			// aapt resource value: 0x7f070063
			public const int pnlCompetition = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int pnlConnection = 2131165284;
			
			// aapt resource value: 0x7f070065
			public const int pnlContentDay = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int pnlContentFull = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int pnlContentTrial = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int pnlContentWeek = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int pnlContentYear = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int pnlLicenseDay = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int pnlLicenseFullBuy = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int pnlLicenseTrial = 2131165292;
			
			// aapt resource value: 0x7f07006d
			public const int pnlPoleDance = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int pnlPoleDance_1 = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int pnlPoleDance_2 = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int pnlPoleDance_3 = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int pnlPoleDance_4 = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int pnlPoleDance_5 = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int pnlPoleDance_Actions = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int pnlProducts = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int pnlStatus = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int right_icon = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int right_side = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int settings_root = 2131165304;
			
			// aapt resource value: 0x7f070079
			public const int status_bar_latest_event_content = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int text = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int text2 = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int time = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int title = 2131165309;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			// aapt resource value: 0x7f080000
			public const int cancel_button_image_alpha = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int google_play_services_version = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int status_bar_notification_info_maxnum = 2131230722;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f090000
			public const int About = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int Buy = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int Competition = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int Main = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int notification_action = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int notification_action_tombstone = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int notification_media_action = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int notification_media_cancel_action = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int notification_template_big_media = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int notification_template_big_media_custom = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int notification_template_big_media_narrow = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int notification_template_big_media_narrow_custom = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int notification_template_custom_big = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int notification_template_icon_group = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int notification_template_lines_media = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int notification_template_media = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int notification_template_media_custom = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int notification_template_part_chronometer = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int notification_template_part_time = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int Settings = 2131296275;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			// aapt resource value: 0x7f0a0000
			public const int MainMenu = 2131361792;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f0b0000
			public const int app_about = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int app_buy = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int app_name = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int app_settings = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int btn_buy = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int btn_cancel = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int btn_renew = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int btn_request = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int btn_reset = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int btn_send = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int btn_show_offer = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int btn_start = 2131427339;
			
			// aapt resource value: 0x7f0b000c
			public const int buy_permission_accounts = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int common_google_play_services_unknown_issue = 2131427341;
			
			// aapt resource value: 0x7f0b000e
			public const int connect = 2131427342;
			
			// aapt resource value: 0x7f0b000f
			public const int connected_alert = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int disconnected = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public const int error_occured = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int free_of_charge = 2131427346;
			
			// aapt resource value: 0x7f0b0013
			public const int library_name = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int license_day = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public const int license_day_description = 2131427349;
			
			// aapt resource value: 0x7f0b0016
			public const int license_day_info = 2131427350;
			
			// aapt resource value: 0x7f0b0017
			public const int license_day_title = 2131427351;
			
			// aapt resource value: 0x7f0b0018
			public const int license_day_unavailable = 2131427352;
			
			// aapt resource value: 0x7f0b0019
			public const int license_free = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public const int license_full = 2131427354;
			
			// aapt resource value: 0x7f0b001b
			public const int license_full_description = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public const int license_full_info = 2131427356;
			
			// aapt resource value: 0x7f0b001d
			public const int license_full_title = 2131427357;
			
			// aapt resource value: 0x7f0b001e
			public const int license_issuing = 2131427358;
			
			// aapt resource value: 0x7f0b001f
			public const int license_loading = 2131427359;
			
			// aapt resource value: 0x7f0b0020
			public const int license_preparing = 2131427360;
			
			// aapt resource value: 0x7f0b0021
			public const int license_required_info = 2131427361;
			
			// aapt resource value: 0x7f0b0022
			public const int license_required_title = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public const int license_title = 2131427363;
			
			// aapt resource value: 0x7f0b0024
			public const int license_trial = 2131427364;
			
			// aapt resource value: 0x7f0b0025
			public const int license_trial_description = 2131427365;
			
			// aapt resource value: 0x7f0b0026
			public const int license_trial_info = 2131427366;
			
			// aapt resource value: 0x7f0b0027
			public const int license_trial_limit_exceeded = 2131427367;
			
			// aapt resource value: 0x7f0b0028
			public const int license_trial_title = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public const int license_trial_unavailable = 2131427369;
			
			// aapt resource value: 0x7f0b002a
			public const int license_unavailable = 2131427370;
			
			// aapt resource value: 0x7f0b002b
			public const int license_warning = 2131427371;
			
			// aapt resource value: 0x7f0b002c
			public const int license_week = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public const int license_week_description = 2131427373;
			
			// aapt resource value: 0x7f0b002e
			public const int license_week_info = 2131427374;
			
			// aapt resource value: 0x7f0b002f
			public const int license_week_title = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public const int license_year = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int license_year_description = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public const int license_year_info = 2131427378;
			
			// aapt resource value: 0x7f0b0033
			public const int license_year_title = 2131427379;
			
			// aapt resource value: 0x7f0b0034
			public const int network_host = 2131427380;
			
			// aapt resource value: 0x7f0b0035
			public const int no = 2131427381;
			
			// aapt resource value: 0x7f0b0036
			public const int pref_catg_behavior = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public const int pref_summary_autoconnect = 2131427383;
			
			// aapt resource value: 0x7f0b0038
			public const int pref_summary_hostname = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public const int pref_summary_orientation = 2131427385;
			
			// aapt resource value: 0x7f0b003a
			public const int pref_summary_vibration = 2131427386;
			
			// aapt resource value: 0x7f0b003b
			public const int pref_summary_vibration_ms = 2131427387;
			
			// aapt resource value: 0x7f0b003c
			public const int pref_title_autoconnect = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public const int pref_title_hostname = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int pref_title_orientation = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public const int pref_title_vibration = 2131427391;
			
			// aapt resource value: 0x7f0b0040
			public const int pref_title_vibration_ms = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public const int privacy_policy = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int quit = 2131427394;
			
			// aapt resource value: 0x7f0b0043
			public const int quit_question = 2131427395;
			
			// aapt resource value: 0x7f0b0044
			public const int reconnecting = 2131427396;
			
			// aapt resource value: 0x7f0b0045
			public const int scan = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public const int signal_not_sent = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public const int status_bar_notification_info_overflow = 2131427399;
			
			// aapt resource value: 0x7f0b0048
			public const int status_gp_connecting = 2131427400;
			
			// aapt resource value: 0x7f0b0049
			public const int status_gp_not_available = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int timer_start = 2131427402;
			
			// aapt resource value: 0x7f0b004b
			public const int timer_stop = 2131427403;
			
			// aapt resource value: 0x7f0b004c
			public const int waiting_for_assignment = 2131427404;
			
			// aapt resource value: 0x7f0b004d
			public const int watch_ad = 2131427405;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f0c0000
			public const int TextAppearance_Compat_Notification = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int TextAppearance_Compat_Notification_Info = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int TextAppearance_Compat_Notification_Info_Media = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int TextAppearance_Compat_Notification_Line2 = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int TextAppearance_Compat_Notification_Line2_Media = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int TextAppearance_Compat_Notification_Media = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int TextAppearance_Compat_Notification_Time = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int TextAppearance_Compat_Notification_Time_Media = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int TextAppearance_Compat_Notification_Title = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int TextAppearance_Compat_Notification_Title_Media = 2131492873;
			
			// aapt resource value: 0x7f0c000a
			public const int Theme_IAPTheme = 2131492874;
			
			// aapt resource value: 0x7f0c000b
			public const int Widget_Compat_NotificationActionContainer = 2131492875;
			
			// aapt resource value: 0x7f0c000c
			public const int Widget_Compat_NotificationActionText = 2131492876;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			public static int[] AdsAttrs = new int[] {
					2130837504,
					2130837505,
					2130837506};
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] FontFamily = new int[] {
					2130837508,
					2130837509,
					2130837510,
					2130837511,
					2130837512,
					2130837513};
			public static int[] FontFamilyFont = new int[] {
					2130837507,
					2130837514,
					2130837515};
			// aapt resource value: 0
			public const int FontFamilyFont_font = 0;
			
			// aapt resource value: 1
			public const int FontFamilyFont_fontStyle = 1;
			
			// aapt resource value: 2
			public const int FontFamilyFont_fontWeight = 2;
			
			// aapt resource value: 0
			public const int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 1
			public const int FontFamily_fontProviderCerts = 1;
			
			// aapt resource value: 2
			public const int FontFamily_fontProviderFetchStrategy = 2;
			
			// aapt resource value: 3
			public const int FontFamily_fontProviderFetchTimeout = 3;
			
			// aapt resource value: 4
			public const int FontFamily_fontProviderPackage = 4;
			
			// aapt resource value: 5
			public const int FontFamily_fontProviderQuery = 5;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public class Xml
		{
			
			// aapt resource value: 0x7f0e0000
			public const int Preferences = 2131623936;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
