#pragma warning disable 1591

namespace LanreRo.Droid {
    public partial class Resource {
        
        public partial class Attribute {
            
            // aapt resource value: 0x7f010000
            public const int MvxBind = 2130771968;
            
            // aapt resource value: 0x7f010004
            public const int MvxDropDownItemTemplate = 2130771972;
            
            // aapt resource value: 0x7f010005
            public const int MvxGroupItemTemplate = 2130771973;
            
            // aapt resource value: 0x7f010003
            public const int MvxItemTemplate = 2130771971;
            
            // aapt resource value: 0x7f010001
            public const int MvxLang = 2130771969;
            
            // aapt resource value: 0x7f010006
            public const int MvxSource = 2130771974;
            
            // aapt resource value: 0x7f010002
            public const int MvxTemplate = 2130771970;
            
            // aapt resource value: 0x7f010007
            public const int MvxTemplateSelector = 2130771975;
            
            // aapt resource value: 0x7f010008
            public const int fontPath = 2130771976;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Color {
            
            // aapt resource value: 0x7f0c0000
            public const int alert_success_color = 2131492864;
            
            // aapt resource value: 0x7f0c0001
            public const int black = 2131492865;
            
            // aapt resource value: 0x7f0c0002
            public const int cosmos = 2131492866;
            
            // aapt resource value: 0x7f0c0003
            public const int input_field_label_color = 2131492867;
            
            // aapt resource value: 0x7f0c0004
            public const int input_field_result_color = 2131492868;
            
            // aapt resource value: 0x7f0c0005
            public const int main_button_text_color = 2131492869;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int edittext_selector = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int main_button_selector = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int reports = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int template = 2130837507;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7f0b0000
            public const int MvvmCrossTagId = 2131427328;
            
            // aapt resource value: 0x7f0b0001
            public const int MvxBindingTagUnique = 2131427329;
            
            // aapt resource value: 0x7f0b0002
            public const int btnClose = 2131427330;
            
            // aapt resource value: 0x7f0b0003
            public const int btnContinue = 2131427331;
            
            // aapt resource value: 0x7f0b0004
            public const int btnDelete = 2131427332;
            
            // aapt resource value: 0x7f0b0005
            public const int btnEdit = 2131427333;
            
            // aapt resource value: 0x7f0b0006
            public const int btnForgotPassword = 2131427334;
            
            // aapt resource value: 0x7f0b0007
            public const int btn_text_login = 2131427335;
            
            // aapt resource value: 0x7f0b0008
            public const int content_frame = 2131427336;
            
            // aapt resource value: 0x7f0b0009
            public const int email_forgot_password_text = 2131427337;
            
            // aapt resource value: 0x7f0b000a
            public const int forgot_password_list = 2131427338;
            
            // aapt resource value: 0x7f0b000b
            public const int imgFullScreen = 2131427339;
            
            // aapt resource value: 0x7f0b000c
            public const int ivNewReport = 2131427340;
            
            // aapt resource value: 0x7f0b000d
            public const int ivReportList = 2131427341;
            
            // aapt resource value: 0x7f0b000e
            public const int ivViewTemplate = 2131427342;
            
            // aapt resource value: 0x7f0b000f
            public const int llButtonLayout = 2131427343;
            
            // aapt resource value: 0x7f0b0010
            public const int llCategoryDetail = 2131427344;
            
            // aapt resource value: 0x7f0b0011
            public const int llGroup = 2131427345;
            
            // aapt resource value: 0x7f0b0012
            public const int llReportSummary = 2131427346;
            
            // aapt resource value: 0x7f0b0013
            public const int llSelectTemplate = 2131427347;
            
            // aapt resource value: 0x7f0b0014
            public const int llSelectUser = 2131427348;
            
            // aapt resource value: 0x7f0b0015
            public const int llSkill = 2131427349;
            
            // aapt resource value: 0x7f0b0016
            public const int ll_placeholder = 2131427350;
            
            // aapt resource value: 0x7f0b0600
            public const int lvCategory = 2131428864;
            
            // aapt resource value: 0x7f0b0601
            public const int lvSkill = 2131428865;
            
            // aapt resource value: 0x7f0b0017
            public const int mnu_logout = 2131427351;
            
            // aapt resource value: 0x7f0b0018
            public const int mnu_settings = 2131427352;
            
            // aapt resource value: 0x7f0b0019
            public const int recyclerView = 2131427353;
            
            // aapt resource value: 0x7f0b001a
            public const int reportListView = 2131427354;
            
            // aapt resource value: 0x7f0b001b
            public const int signin_main_layout3 = 2131427355;
            
            // aapt resource value: 0x7f0b001c
            public const int signin_main_layout4 = 2131427356;
            
            // aapt resource value: 0x7f0b001d
            public const int signin_main_layout5 = 2131427357;
            
            // aapt resource value: 0x7f0b001e
            public const int spSelectTemplate = 2131427358;
            
            // aapt resource value: 0x7f0b0602
            public const int spTemplate = 2131428866;
            
            // aapt resource value: 0x7f0b001f
            public const int svSkill = 2131427359;
            
            // aapt resource value: 0x7f0b0700
            public const int swOnline = 2131429120;
            
            // aapt resource value: 0x7f0b0020
            public const int titleDialog = 2131427360;
            
            // aapt resource value: 0x7f0b0021
            public const int tool_bar = 2131427361;
            
            // aapt resource value: 0x7f0b0022
            public const int toolbar = 2131427362;
            
            // aapt resource value: 0x7f0b0023
            public const int toolbarTitle = 2131427363;
            
            // aapt resource value: 0x7f0b0024
            public const int toolbar_title = 2131427364;
            
            // aapt resource value: 0x7f0b0025
            public const int txtGroupName = 2131427365;
            
            // aapt resource value: 0x7f0b0026
            public const int txtNumber = 2131427366;
            
            // aapt resource value: 0x7f0b0027
            public const int txtStatus = 2131427367;
            
            // aapt resource value: 0x7f0b0028
            public const int txt_forgot_password_login = 2131427368;
            
            // aapt resource value: 0x7f0b0029
            public const int txt_password_login = 2131427369;
            
            // aapt resource value: 0x7f0b002a
            public const int txt_username_login = 2131427370;
            
            // aapt resource value: 0x7f0b002b
            public const int txt_version_login = 2131427371;
            
            // aapt resource value: 0x7f0b002c
            public const int webview = 2131427372;
            
            // aapt resource value: 0x7f0b0400
            public const int btnFieldGpsTag = 2131428352;
            
            // aapt resource value: 0x7f0b0408
            public const int imgMedia = 2131428360;
            
            // aapt resource value: 0x7f0b0401
            public const int txtFieldDate = 2131428353;
            
            // aapt resource value: 0x7f0b0402
            public const int txtFieldDateFrom = 2131428354;
            
            // aapt resource value: 0x7f0b0403
            public const int txtFieldDateTo = 2131428355;
            
            // aapt resource value: 0x7f0b0404
            public const int txtFieldGpsTag = 2131428356;
            
            // aapt resource value: 0x7f0b0405
            public const int txtFieldTime = 2131428357;
            
            // aapt resource value: 0x7f0b0406
            public const int txtOtpCode = 2131428358;
            
            // aapt resource value: 0x7f0b0407
            public const int txtOtpPhone = 2131428359;
            
            // aapt resource value: 0x7f0b0300
            public const int spSelectUser = 2131428096;
            
            // aapt resource value: 0x7f0b0301
            public const int spFieldValue = 2131428097;
            
            // aapt resource value: 0x7f0b0302
            public const int txtFieldItem = 2131428098;
            
            // aapt resource value: 0x7f0b0303
            public const int txtFieldLabel = 2131428099;
            
            // aapt resource value: 0x7f0b0304
            public const int txtFieldOther = 2131428100;
            
            // aapt resource value: 0x7f0b0305
            public const int txtFieldValue = 2131428101;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f040000
            public const int abc_action_bar_title_item = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int abc_action_bar_up_container = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int abc_action_bar_view_list_nav_layout = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int abc_action_menu_item_layout = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int abc_action_menu_layout = 2130968580;
            
            // aapt resource value: 0x7f040005
            public const int abc_action_mode_bar = 2130968581;
            
            // aapt resource value: 0x7f040006
            public const int abc_action_mode_close_item_material = 2130968582;
            
            // aapt resource value: 0x7f040007
            public const int abc_activity_chooser_view = 2130968583;
            
            // aapt resource value: 0x7f040008
            public const int abc_activity_chooser_view_list_item = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int abc_alert_dialog_button_bar_material = 2130968585;
            
            // aapt resource value: 0x7f04000a
            public const int abc_alert_dialog_material = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int abc_alert_dialog_title_material = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int abc_dialog_title_material = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int abc_expanded_menu_layout = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int abc_list_menu_item_checkbox = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int abc_list_menu_item_icon = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int abc_list_menu_item_layout = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int abc_list_menu_item_radio = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int abc_popup_menu_header_item_layout = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int abc_popup_menu_item_layout = 2130968595;
            
            // aapt resource value: 0x7f040014
            public const int abc_screen_content_include = 2130968596;
            
            // aapt resource value: 0x7f040015
            public const int abc_screen_simple = 2130968597;
            
            // aapt resource value: 0x7f040016
            public const int abc_screen_simple_overlay_action_mode = 2130968598;
            
            // aapt resource value: 0x7f040017
            public const int abc_screen_toolbar = 2130968599;
            
            // aapt resource value: 0x7f040018
            public const int abc_search_dropdown_item_icons_2line = 2130968600;
            
            // aapt resource value: 0x7f040019
            public const int abc_search_view = 2130968601;
            
            // aapt resource value: 0x7f04001a
            public const int abc_select_dialog_material = 2130968602;
            
            // aapt resource value: 0x7f04001b
            public const int design_bottom_navigation_item = 2130968603;
            
            // aapt resource value: 0x7f04001c
            public const int design_bottom_sheet_dialog = 2130968604;
            
            // aapt resource value: 0x7f04001d
            public const int design_layout_snackbar = 2130968605;
            
            // aapt resource value: 0x7f04001e
            public const int design_layout_snackbar_include = 2130968606;
            
            // aapt resource value: 0x7f04001f
            public const int design_layout_tab_icon = 2130968607;
            
            // aapt resource value: 0x7f040020
            public const int design_layout_tab_text = 2130968608;
            
            // aapt resource value: 0x7f040021
            public const int design_menu_item_action_area = 2130968609;
            
            // aapt resource value: 0x7f040022
            public const int design_navigation_item = 2130968610;
            
            // aapt resource value: 0x7f040023
            public const int design_navigation_item_header = 2130968611;
            
            // aapt resource value: 0x7f040024
            public const int design_navigation_item_separator = 2130968612;
            
            // aapt resource value: 0x7f040025
            public const int design_navigation_item_subheader = 2130968613;
            
            // aapt resource value: 0x7f040026
            public const int design_navigation_menu = 2130968614;
            
            // aapt resource value: 0x7f040027
            public const int design_navigation_menu_item = 2130968615;
            
            // aapt resource value: 0x7f040028
            public const int design_text_input_password_icon = 2130968616;
            
            // aapt resource value: 0x7f040029
            public const int forgot_password_fragment = 2130968617;
            
            // aapt resource value: 0x7f04002a
            public const int forgot_password_view = 2130968618;
            
            // aapt resource value: 0x7f04002b
            public const int home_view = 2130968619;
            
            // aapt resource value: 0x7f04002c
            public const int loading = 2130968620;
            
            // aapt resource value: 0x7f04002d
            public const int loadingimage = 2130968621;
            
            // aapt resource value: 0x7f04002e
            public const int loadingprogress = 2130968622;
            
            // aapt resource value: 0x7f04002f
            public const int login_view = 2130968623;
            
            // aapt resource value: 0x7f040030
            public const int media_image_fullscreen_view = 2130968624;
            
            // aapt resource value: 0x7f040031
            public const int notification_action = 2130968625;
            
            // aapt resource value: 0x7f040032
            public const int notification_action_tombstone = 2130968626;
            
            // aapt resource value: 0x7f040033
            public const int notification_media_action = 2130968627;
            
            // aapt resource value: 0x7f040034
            public const int notification_media_cancel_action = 2130968628;
            
            // aapt resource value: 0x7f040035
            public const int notification_template_big_media = 2130968629;
            
            // aapt resource value: 0x7f040036
            public const int notification_template_big_media_custom = 2130968630;
            
            // aapt resource value: 0x7f040037
            public const int notification_template_big_media_narrow = 2130968631;
            
            // aapt resource value: 0x7f040038
            public const int notification_template_big_media_narrow_custom = 2130968632;
            
            // aapt resource value: 0x7f040039
            public const int notification_template_custom_big = 2130968633;
            
            // aapt resource value: 0x7f04003a
            public const int notification_template_icon_group = 2130968634;
            
            // aapt resource value: 0x7f04003b
            public const int notification_template_lines_media = 2130968635;
            
            // aapt resource value: 0x7f04003c
            public const int notification_template_media = 2130968636;
            
            // aapt resource value: 0x7f04003d
            public const int notification_template_media_custom = 2130968637;
            
            // aapt resource value: 0x7f04003e
            public const int notification_template_part_chronometer = 2130968638;
            
            // aapt resource value: 0x7f04003f
            public const int notification_template_part_time = 2130968639;
            
            // aapt resource value: 0x7f040040
            public const int report_field_dropdown_control = 2130968640;
            
            // aapt resource value: 0x7f040041
            public const int report_field_item = 2130968641;
            
            // aapt resource value: 0x7f040042
            public const int report_field_text_control = 2130968642;
            
            // aapt resource value: 0x7f040043
            public const int report_list_view = 2130968643;
            
            // aapt resource value: 0x7f040044
            public const int report_list_view_item = 2130968644;
            
            // aapt resource value: 0x7f040045
            public const int report_summary_list_item = 2130968645;
            
            // aapt resource value: 0x7f040046
            public const int report_summary_view = 2130968646;
            
            // aapt resource value: 0x7f040047
            public const int report_view = 2130968647;
            
            // aapt resource value: 0x7f040048
            public const int reportsummary_category_detail_view = 2130968648;
            
            // aapt resource value: 0x7f040049
            public const int reportuser_view = 2130968649;
            
            // aapt resource value: 0x7f04004a
            public const int select_dialog_item_material = 2130968650;
            
            // aapt resource value: 0x7f04004b
            public const int select_dialog_multichoice_material = 2130968651;
            
            // aapt resource value: 0x7f04004c
            public const int select_dialog_singlechoice_material = 2130968652;
            
            // aapt resource value: 0x7f04004d
            public const int settings = 2130968653;
            
            // aapt resource value: 0x7f04004e
            public const int spinner_background = 2130968654;
            
            // aapt resource value: 0x7f04004f
            public const int spinner_control_dropdown_item = 2130968655;
            
            // aapt resource value: 0x7f040050
            public const int spinner_control_item = 2130968656;
            
            // aapt resource value: 0x7f040051
            public const int SplashScreen = 2130968657;
            
            // aapt resource value: 0x7f040052
            public const int support_simple_spinner_dropdown_item = 2130968658;
            
            // aapt resource value: 0x7f040053
            public const int template_category_view = 2130968659;
            
            // aapt resource value: 0x7f040054
            public const int template_category_view_item = 2130968660;
            
            // aapt resource value: 0x7f040055
            public const int template_skill_view = 2130968661;
            
            // aapt resource value: 0x7f040056
            public const int template_skill_view_item = 2130968662;
            
            // aapt resource value: 0x7f040057
            public const int template_skillLevel_view = 2130968663;
            
            // aapt resource value: 0x7f040058
            public const int terms_view = 2130968664;
            
            // aapt resource value: 0x7f040059
            public const int toolbar = 2130968665;
            
            // aapt resource value: 0x7f04005a
            public const int toolbar_dialog = 2130968666;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class Menu {
            
            // aapt resource value: 0x7f0e0000
            public const int menu_main = 2131623936;
            
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Menu() {
            }
        }
        
        public partial class Mipmap {
            
            // aapt resource value: 0x7f030000
            public const int Icon = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int splash = 2130903041;
            
            static Mipmap() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Mipmap() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f08002c
            public const int ApplicationName = 2131230764;
            
            // aapt resource value: 0x7f08002b
            public const int Hello = 2131230763;
            
            // aapt resource value: 0x7f080001
            public const int abc_action_bar_home_description = 2131230721;
            
            // aapt resource value: 0x7f080002
            public const int abc_action_bar_home_description_format = 2131230722;
            
            // aapt resource value: 0x7f080003
            public const int abc_action_bar_home_subtitle_description_format = 2131230723;
            
            // aapt resource value: 0x7f080004
            public const int abc_action_bar_up_description = 2131230724;
            
            // aapt resource value: 0x7f080005
            public const int abc_action_menu_overflow_description = 2131230725;
            
            // aapt resource value: 0x7f080006
            public const int abc_action_mode_done = 2131230726;
            
            // aapt resource value: 0x7f080007
            public const int abc_activity_chooser_view_see_all = 2131230727;
            
            // aapt resource value: 0x7f080008
            public const int abc_activitychooserview_choose_application = 2131230728;
            
            // aapt resource value: 0x7f080009
            public const int abc_capital_off = 2131230729;
            
            // aapt resource value: 0x7f08000a
            public const int abc_capital_on = 2131230730;
            
            // aapt resource value: 0x7f080016
            public const int abc_font_family_body_1_material = 2131230742;
            
            // aapt resource value: 0x7f080017
            public const int abc_font_family_body_2_material = 2131230743;
            
            // aapt resource value: 0x7f080018
            public const int abc_font_family_button_material = 2131230744;
            
            // aapt resource value: 0x7f080019
            public const int abc_font_family_caption_material = 2131230745;
            
            // aapt resource value: 0x7f08001a
            public const int abc_font_family_display_1_material = 2131230746;
            
            // aapt resource value: 0x7f08001b
            public const int abc_font_family_display_2_material = 2131230747;
            
            // aapt resource value: 0x7f08001c
            public const int abc_font_family_display_3_material = 2131230748;
            
            // aapt resource value: 0x7f08001d
            public const int abc_font_family_display_4_material = 2131230749;
            
            // aapt resource value: 0x7f08001e
            public const int abc_font_family_headline_material = 2131230750;
            
            // aapt resource value: 0x7f08001f
            public const int abc_font_family_menu_material = 2131230751;
            
            // aapt resource value: 0x7f080020
            public const int abc_font_family_subhead_material = 2131230752;
            
            // aapt resource value: 0x7f080021
            public const int abc_font_family_title_material = 2131230753;
            
            // aapt resource value: 0x7f08000b
            public const int abc_search_hint = 2131230731;
            
            // aapt resource value: 0x7f08000c
            public const int abc_searchview_description_clear = 2131230732;
            
            // aapt resource value: 0x7f08000d
            public const int abc_searchview_description_query = 2131230733;
            
            // aapt resource value: 0x7f08000e
            public const int abc_searchview_description_search = 2131230734;
            
            // aapt resource value: 0x7f08000f
            public const int abc_searchview_description_submit = 2131230735;
            
            // aapt resource value: 0x7f080010
            public const int abc_searchview_description_voice = 2131230736;
            
            // aapt resource value: 0x7f080011
            public const int abc_shareactionprovider_share_with = 2131230737;
            
            // aapt resource value: 0x7f080012
            public const int abc_shareactionprovider_share_with_application = 2131230738;
            
            // aapt resource value: 0x7f080013
            public const int abc_toolbar_collapse_description = 2131230739;
            
            // aapt resource value: 0x7f080022
            public const int appbar_scrolling_view_behavior = 2131230754;
            
            // aapt resource value: 0x7f080023
            public const int bottom_sheet_behavior = 2131230755;
            
            // aapt resource value: 0x7f080024
            public const int character_counter_pattern = 2131230756;
            
            // aapt resource value: 0x7f080037
            public const int closeDrawer = 2131230775;
            
            // aapt resource value: 0x7f080000
            public const int common_google_play_services_unknown_issue = 2131230720;
            
            // aapt resource value: 0x7f080031
            public const int default_web_client_id = 2131230769;
            
            // aapt resource value: 0x7f08002d
            public const int fab_scroll_shrink_grow_autohide_behavior = 2131230765;
            
            // aapt resource value: 0x7f08002e
            public const int fab_scroll_translation_autohide_behavior = 2131230766;
            
            // aapt resource value: 0x7f080032
            public const int firebase_database_url = 2131230770;
            
            // aapt resource value: 0x7f08002f
            public const int gcm_defaultSenderId = 2131230767;
            
            // aapt resource value: 0x7f080033
            public const int google_api_key = 2131230771;
            
            // aapt resource value: 0x7f080030
            public const int google_app_id = 2131230768;
            
            // aapt resource value: 0x7f080034
            public const int google_crash_reporting_api_key = 2131230772;
            
            // aapt resource value: 0x7f080035
            public const int google_storage_bucket = 2131230773;
            
            // aapt resource value: 0x7f08002a
            public const int library_name = 2131230762;
            
            // aapt resource value: 0x7f080036
            public const int openDrawer = 2131230774;
            
            // aapt resource value: 0x7f080025
            public const int password_toggle_content_description = 2131230757;
            
            // aapt resource value: 0x7f080026
            public const int path_password_eye = 2131230758;
            
            // aapt resource value: 0x7f080027
            public const int path_password_eye_mask_strike_through = 2131230759;
            
            // aapt resource value: 0x7f080028
            public const int path_password_eye_mask_visible = 2131230760;
            
            // aapt resource value: 0x7f080029
            public const int path_password_strike_through = 2131230761;
            
            // aapt resource value: 0x7f080014
            public const int search_menu_title = 2131230740;
            
            // aapt resource value: 0x7f080015
            public const int status_bar_notification_info_overflow = 2131230741;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public partial class Styleable {
            
            // aapt resource value: [2130771968, 2130771969]
            public static int[] MvxBinding = new int[] {
                    2130771968,
                    2130771969};
            
            // aapt resource value: 0
            public const int MvxBinding_MvxBind = 0;
            
            // aapt resource value: 1
            public const int MvxBinding_MvxLang = 1;
            
            // aapt resource value: 2130771970
            public static int[] MvxControl = new int[] {
                    2130771970};
            
            // aapt resource value: 0
            public const int MvxControl_MvxTemplate = 0;
            
            // aapt resource value: 2130771973
            public static int[] MvxExpandableListView = new int[] {
                    2130771973};
            
            // aapt resource value: 0
            public const int MvxExpandableListView_MvxGroupItemTemplate = 0;
            
            // aapt resource value: 2130771974
            public static int[] MvxImageView = new int[] {
                    2130771974};
            
            // aapt resource value: 0
            public const int MvxImageView_MvxSource = 0;
            
            // aapt resource value: [2130771971, 2130771972]
            public static int[] MvxListView = new int[] {
                    2130771971,
                    2130771972};
            
            // aapt resource value: 1
            public const int MvxListView_MvxDropDownItemTemplate = 1;
            
            // aapt resource value: 0
            public const int MvxListView_MvxItemTemplate = 0;
            
            // aapt resource value: 2130771975
            public static int[] MvxRecyclerView = new int[] {
                    2130771975};
            
            // aapt resource value: 0
            public const int MvxRecyclerView_MvxTemplateSelector = 0;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
