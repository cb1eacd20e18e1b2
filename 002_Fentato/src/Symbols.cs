/*
 * Exposes constants and UTF-8 string globals of the native storage API as members of one static
 * class. The numeric values mark node kinds, icon sizes, version kinds and stages, MIME update
 * modes and change flags, panel and directory identifiers, path-finding options, watch and stat
 * flags, and query operators. The string properties read and replace the char pointers stored at
 * symbol addresses taken from __Symbols.be, so each read reflects the current native value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Fentato
{
    namespace Storage
    {
        public static class Symbols
        {
            /// <summary>
            /// Node kind flags are single bits, so B_ANY_NODE is their union: 1 | 2 | 4 = 7.
            /// </summary>
            public const uint B_FILE_NODE = 1U;
            public const uint B_SYMLINK_NODE = 2U;
            public const uint B_DIRECTORY_NODE = 4U;
            public const uint B_ANY_NODE = 7U;
            public const uint B_LARGE_ICON = 32U;
            public const uint B_MINI_ICON = 16U;
            /// <summary>
            /// Many groups reuse small values such as 0 and 1, and all are plain uint or int, so a
            /// constant from one group can be passed where another group is meant without a compile
            /// error.
            /// </summary>
            public const uint B_OPEN = 0U;
            /// <summary>
            /// Location values are bits; B_USE_BOTH_LOCATIONS is 1 | 2 = 3.
            /// </summary>
            public const uint B_USE_ATTRIBUTES = 1U;
            public const uint B_USE_RESOURCES = 2U;
            public const uint B_USE_BOTH_LOCATIONS = 3U;
            /// <summary>
            /// Two version kinds, then six release stages numbered in order from 0 to 5.
            /// </summary>
            public const uint B_APP_VERSION_KIND = 0U;
            public const uint B_SYSTEM_VERSION_KIND = 1U;
            public const uint B_DEVELOPMENT_VERSION = 0U;
            public const uint B_ALPHA_VERSION = 1U;
            public const uint B_BETA_VERSION = 2U;
            public const uint B_GAMMA_VERSION = 3U;
            public const uint B_GOLDEN_MASTER_VERSION = 4U;
            public const uint B_FINAL_VERSION = 5U;
            /// <summary>
            /// Three MIME update modes numbered 0 to 2; they are choices, and no combined value is
            /// defined.
            /// </summary>
            public const uint B_UPDATE_MIME_INFO_NO_FORCE = 0U;
            public const uint B_UPDATE_MIME_INFO_FORCE_KEEP_TYPE = 1U;
            public const uint B_UPDATE_MIME_INFO_FORCE_UPDATE_ALL = 2U;
            /// <summary>
            /// Message code typed uint; its value is compared as a whole and is not one of the bit
            /// flags below.
            /// </summary>
            public const uint B_META_MIME_CHANGED = 1296909128U;
            /// <summary>
            /// Change flags are int bits from 1 to 2048; a mask can hold several, for example 4 |
            /// 16 = 20 covers attribute info and short description changes.
            /// </summary>
            public const int B_ICON_CHANGED = 1;
            public const int B_PREFERRED_APP_CHANGED = 2;
            public const int B_ATTR_INFO_CHANGED = 4;
            public const int B_FILE_EXTENSIONS_CHANGED = 8;
            public const int B_SHORT_DESCRIPTION_CHANGED = 16;
            public const int B_LONG_DESCRIPTION_CHANGED = 32;
            public const int B_ICON_FOR_TYPE_CHANGED = 64;
            public const int B_APP_HINT_CHANGED = 128;
            public const int B_MIME_TYPE_CREATED = 256;
            public const int B_MIME_TYPE_DELETED = 512;
            public const int B_SNIFFER_RULE_CHANGED = 1024;
            public const int B_SUPPORTED_TYPES_CHANGED = 2048;
            /// <summary>
            /// -1 sets every bit of an int, so it matches each flag above.
            /// </summary>
            public const int B_EVERYTHING_CHANGED = -1;
            /// <summary>
            /// Two further message codes, typed uint like B_META_MIME_CHANGED.
            /// </summary>
            public const uint B_META_MIME_MODIFIED = 1296911684U;
            public const uint B_META_MIME_DELETED = 1296909388U;
            /// <summary>
            /// Panel mode and button values each start at 0.
            /// </summary>
            public const uint B_OPEN_PANEL = 0U;
            public const uint B_SAVE_PANEL = 1U;
            public const uint B_CANCEL_BUTTON = 0U;
            public const uint B_DEFAULT_BUTTON = 1U;
            /// <summary>
            /// Directory identifiers fall in ranges: 0 and 1 for desktop and trash, the 1000s and
            /// 2000s for system locations, the 3000s for user locations and 4000 to 4003 for the
            /// last four.
            /// </summary>
            public const uint B_DESKTOP_DIRECTORY = 0U;
            public const uint B_TRASH_DIRECTORY = 1U;
            public const uint B_SYSTEM_DIRECTORY = 1000U;
            public const uint B_SYSTEM_ADDONS_DIRECTORY = 1002U;
            public const uint B_SYSTEM_BOOT_DIRECTORY = 1003U;
            public const uint B_SYSTEM_FONTS_DIRECTORY = 1004U;
            public const uint B_SYSTEM_LIB_DIRECTORY = 1005U;
            public const uint B_SYSTEM_SERVERS_DIRECTORY = 1006U;
            public const uint B_SYSTEM_APPS_DIRECTORY = 1007U;
            public const uint B_SYSTEM_BIN_DIRECTORY = 1008U;
            /// <summary>
            /// The system numbering skips 1009 and 1001, values that only B_BEOS_ETC_DIRECTORY and
            /// B_BEOS_SYSTEM_DIRECTORY use.
            /// </summary>
            public const uint B_SYSTEM_DOCUMENTATION_DIRECTORY = 1010U;
            public const uint B_SYSTEM_PREFERENCES_DIRECTORY = 1011U;
            public const uint B_SYSTEM_TRANSLATORS_DIRECTORY = 1012U;
            public const uint B_SYSTEM_MEDIA_NODES_DIRECTORY = 1013U;
            public const uint B_SYSTEM_SOUNDS_DIRECTORY = 1014U;
            public const uint B_SYSTEM_DATA_DIRECTORY = 1015U;
            public const uint B_SYSTEM_DEVELOP_DIRECTORY = 1016U;
            public const uint B_SYSTEM_PACKAGES_DIRECTORY = 1017U;
            public const uint B_SYSTEM_HEADERS_DIRECTORY = 1018U;
            /// <summary>
            /// Gaps such as 2009 and 2011 have no constant here.
            /// </summary>
            public const uint B_SYSTEM_ETC_DIRECTORY = 2008U;
            public const uint B_SYSTEM_SETTINGS_DIRECTORY = 2010U;
            public const uint B_SYSTEM_LOG_DIRECTORY = 2012U;
            public const uint B_SYSTEM_SPOOL_DIRECTORY = 2013U;
            public const uint B_SYSTEM_TEMP_DIRECTORY = 2014U;
            public const uint B_SYSTEM_VAR_DIRECTORY = 2015U;
            public const uint B_SYSTEM_CACHE_DIRECTORY = 2020U;
            /// <summary>
            /// Nonpackaged system directories run from 2023 to 2034 without gaps.
            /// </summary>
            public const uint B_SYSTEM_NONPACKAGED_DIRECTORY = 2023U;
            public const uint B_SYSTEM_NONPACKAGED_ADDONS_DIRECTORY = 2024U;
            public const uint B_SYSTEM_NONPACKAGED_TRANSLATORS_DIRECTORY = 2025U;
            public const uint B_SYSTEM_NONPACKAGED_MEDIA_NODES_DIRECTORY = 2026U;
            public const uint B_SYSTEM_NONPACKAGED_BIN_DIRECTORY = 2027U;
            public const uint B_SYSTEM_NONPACKAGED_DATA_DIRECTORY = 2028U;
            public const uint B_SYSTEM_NONPACKAGED_FONTS_DIRECTORY = 2029U;
            public const uint B_SYSTEM_NONPACKAGED_SOUNDS_DIRECTORY = 2030U;
            public const uint B_SYSTEM_NONPACKAGED_DOCUMENTATION_DIRECTORY = 2031U;
            public const uint B_SYSTEM_NONPACKAGED_LIB_DIRECTORY = 2032U;
            public const uint B_SYSTEM_NONPACKAGED_HEADERS_DIRECTORY = 2033U;
            public const uint B_SYSTEM_NONPACKAGED_DEVELOP_DIRECTORY = 2034U;
            /// <summary>
            /// User directories run from 3000 to 3037 without gaps.
            /// </summary>
            public const uint B_USER_DIRECTORY = 3000U;
            public const uint B_USER_CONFIG_DIRECTORY = 3001U;
            public const uint B_USER_ADDONS_DIRECTORY = 3002U;
            public const uint B_USER_BOOT_DIRECTORY = 3003U;
            public const uint B_USER_FONTS_DIRECTORY = 3004U;
            public const uint B_USER_LIB_DIRECTORY = 3005U;
            public const uint B_USER_SETTINGS_DIRECTORY = 3006U;
            public const uint B_USER_DESKBAR_DIRECTORY = 3007U;
            public const uint B_USER_PRINTERS_DIRECTORY = 3008U;
            public const uint B_USER_TRANSLATORS_DIRECTORY = 3009U;
            public const uint B_USER_MEDIA_NODES_DIRECTORY = 3010U;
            public const uint B_USER_SOUNDS_DIRECTORY = 3011U;
            public const uint B_USER_DATA_DIRECTORY = 3012U;
            public const uint B_USER_CACHE_DIRECTORY = 3013U;
            public const uint B_USER_PACKAGES_DIRECTORY = 3014U;
            public const uint B_USER_HEADERS_DIRECTORY = 3015U;
            public const uint B_USER_NONPACKAGED_DIRECTORY = 3016U;
            public const uint B_USER_NONPACKAGED_ADDONS_DIRECTORY = 3017U;
            public const uint B_USER_NONPACKAGED_TRANSLATORS_DIRECTORY = 3018U;
            public const uint B_USER_NONPACKAGED_MEDIA_NODES_DIRECTORY = 3019U;
            public const uint B_USER_NONPACKAGED_BIN_DIRECTORY = 3020U;
            public const uint B_USER_NONPACKAGED_DATA_DIRECTORY = 3021U;
            public const uint B_USER_NONPACKAGED_FONTS_DIRECTORY = 3022U;
            public const uint B_USER_NONPACKAGED_SOUNDS_DIRECTORY = 3023U;
            public const uint B_USER_NONPACKAGED_DOCUMENTATION_DIRECTORY = 3024U;
            public const uint B_USER_NONPACKAGED_LIB_DIRECTORY = 3025U;
            public const uint B_USER_NONPACKAGED_HEADERS_DIRECTORY = 3026U;
            public const uint B_USER_NONPACKAGED_DEVELOP_DIRECTORY = 3027U;
            public const uint B_USER_DEVELOP_DIRECTORY = 3028U;
            public const uint B_USER_DOCUMENTATION_DIRECTORY = 3029U;
            public const uint B_USER_SERVERS_DIRECTORY = 3030U;
            public const uint B_USER_APPS_DIRECTORY = 3031U;
            public const uint B_USER_BIN_DIRECTORY = 3032U;
            public const uint B_USER_PREFERENCES_DIRECTORY = 3033U;
            public const uint B_USER_ETC_DIRECTORY = 3034U;
            public const uint B_USER_LOG_DIRECTORY = 3035U;
            public const uint B_USER_SPOOL_DIRECTORY = 3036U;
            public const uint B_USER_VAR_DIRECTORY = 3037U;
            /// <summary>
            /// Four identifiers, 4000 to 4003, outside the system and user ranges.
            /// </summary>
            public const uint B_APPS_DIRECTORY = 4000U;
            public const uint B_PREFERENCES_DIRECTORY = 4001U;
            public const uint B_UTILITIES_DIRECTORY = 4002U;
            public const uint B_PACKAGE_LINKS_DIRECTORY = 4003U;
            /// <summary>
            /// The B_BEOS_ names reuse the 1000 range, so most equal a B_SYSTEM_ constant:
            /// B_BEOS_ADDONS_DIRECTORY and B_SYSTEM_ADDONS_DIRECTORY are both 1002, and a switch
            /// covering both groups would have duplicate case labels.
            /// </summary>
            public const uint B_BEOS_DIRECTORY = 1000U;
            public const uint B_BEOS_SYSTEM_DIRECTORY = 1001U;
            public const uint B_BEOS_ADDONS_DIRECTORY = 1002U;
            public const uint B_BEOS_BOOT_DIRECTORY = 1003U;
            public const uint B_BEOS_FONTS_DIRECTORY = 1004U;
            public const uint B_BEOS_LIB_DIRECTORY = 1005U;
            public const uint B_BEOS_SERVERS_DIRECTORY = 1006U;
            public const uint B_BEOS_APPS_DIRECTORY = 1007U;
            public const uint B_BEOS_BIN_DIRECTORY = 1008U;
            public const uint B_BEOS_ETC_DIRECTORY = 1009U;
            public const uint B_BEOS_DOCUMENTATION_DIRECTORY = 1010U;
            public const uint B_BEOS_PREFERENCES_DIRECTORY = 1011U;
            public const uint B_BEOS_TRANSLATORS_DIRECTORY = 1012U;
            public const uint B_BEOS_MEDIA_NODES_DIRECTORY = 1013U;
            public const uint B_BEOS_SOUNDS_DIRECTORY = 1014U;
            /// <summary>
            /// Path-finding base directories numbered 0 to 23 without gaps.
            /// </summary>
            public const uint B_FIND_PATH_INSTALLATION_LOCATION_DIRECTORY = 0U;
            public const uint B_FIND_PATH_ADD_ONS_DIRECTORY = 1U;
            public const uint B_FIND_PATH_APPS_DIRECTORY = 2U;
            public const uint B_FIND_PATH_BIN_DIRECTORY = 3U;
            public const uint B_FIND_PATH_BOOT_DIRECTORY = 4U;
            public const uint B_FIND_PATH_CACHE_DIRECTORY = 5U;
            public const uint B_FIND_PATH_DATA_DIRECTORY = 6U;
            public const uint B_FIND_PATH_DEVELOP_DIRECTORY = 7U;
            public const uint B_FIND_PATH_DEVELOP_LIB_DIRECTORY = 8U;
            public const uint B_FIND_PATH_DOCUMENTATION_DIRECTORY = 9U;
            public const uint B_FIND_PATH_ETC_DIRECTORY = 10U;
            public const uint B_FIND_PATH_FONTS_DIRECTORY = 11U;
            public const uint B_FIND_PATH_HEADERS_DIRECTORY = 12U;
            public const uint B_FIND_PATH_LIB_DIRECTORY = 13U;
            public const uint B_FIND_PATH_LOG_DIRECTORY = 14U;
            public const uint B_FIND_PATH_MEDIA_NODES_DIRECTORY = 15U;
            public const uint B_FIND_PATH_PACKAGES_DIRECTORY = 16U;
            public const uint B_FIND_PATH_PREFERENCES_DIRECTORY = 17U;
            public const uint B_FIND_PATH_SERVERS_DIRECTORY = 18U;
            public const uint B_FIND_PATH_SETTINGS_DIRECTORY = 19U;
            public const uint B_FIND_PATH_SOUNDS_DIRECTORY = 20U;
            public const uint B_FIND_PATH_SPOOL_DIRECTORY = 21U;
            public const uint B_FIND_PATH_TRANSLATORS_DIRECTORY = 22U;
            public const uint B_FIND_PATH_VAR_DIRECTORY = 23U;
            /// <summary>
            /// These two identifiers at 1000 and 1001 stand apart from the 0 to 23 range above.
            /// </summary>
            public const uint B_FIND_PATH_IMAGE_PATH = 1000U;
            public const uint B_FIND_PATH_PACKAGE_PATH = 1001U;
            /// <summary>
            /// Path-finding flags are bits that can be combined, for example 1 | 4 = 5; 8 is
            /// skipped between B_FIND_PATH_EXISTING_ONLY and B_FIND_PATHS_SYSTEM_ONLY.
            /// </summary>
            public const uint B_FIND_PATH_CREATE_DIRECTORY = 1U;
            public const uint B_FIND_PATH_CREATE_PARENT_DIRECTORY = 2U;
            public const uint B_FIND_PATH_EXISTING_ONLY = 4U;
            public const uint B_FIND_PATHS_SYSTEM_ONLY = 16U;
            public const uint B_FIND_PATHS_USER_ONLY = 32U;
            /// <summary>
            /// B_STOP_WATCHING is 0, the absence of every watch bit.
            /// </summary>
            public const uint B_STOP_WATCHING = 0U;
            public const uint B_WATCH_NAME = 1U;
            public const uint B_WATCH_STAT = 2U;
            public const uint B_WATCH_ATTR = 4U;
            public const uint B_WATCH_DIRECTORY = 8U;
            /// <summary>
            /// B_WATCH_ALL is 1 | 2 | 4 | 8 = 15; it excludes B_WATCH_MOUNT, B_WATCH_INTERIM_STAT
            /// and B_WATCH_CHILDREN, which must be added explicitly, as in 15 | 16 = 31.
            /// </summary>
            public const uint B_WATCH_ALL = 15U;
            public const uint B_WATCH_MOUNT = 16U;
            public const uint B_WATCH_INTERIM_STAT = 32U;
            public const uint B_WATCH_CHILDREN = 64U;
            /// <summary>
            /// Stat field bits run from 1 to 128, and B_STAT_INTERIM_UPDATE at 4096 leaves 256 to
            /// 2048 unused here.
            /// </summary>
            public const uint B_STAT_MODE = 1U;
            public const uint B_STAT_UID = 2U;
            public const uint B_STAT_GID = 4U;
            public const uint B_STAT_SIZE = 8U;
            public const uint B_STAT_ACCESS_TIME = 16U;
            public const uint B_STAT_MODIFICATION_TIME = 32U;
            public const uint B_STAT_CREATION_TIME = 64U;
            public const uint B_STAT_CHANGE_TIME = 128U;
            public const uint B_STAT_INTERIM_UPDATE = 4096U;
            /// <summary>
            /// Query comparison operators 0 to 9, with 0 as the invalid marker.
            /// </summary>
            public const uint B_INVALID_OP = 0U;
            public const uint B_EQ = 1U;
            public const uint B_GT = 2U;
            public const uint B_GE = 3U;
            public const uint B_LT = 4U;
            public const uint B_LE = 5U;
            public const uint B_NE = 6U;
            public const uint B_CONTAINS = 7U;
            public const uint B_BEGINS_WITH = 8U;
            public const uint B_ENDS_WITH = 9U;
            /// <summary>
            /// Logical operators start at 257, above every comparison value, so the two groups
            /// cannot collide.
            /// </summary>
            public const uint B_AND = 257U;
            public const uint B_OR = 258U;
            public const uint B_NOT = 259U;
            /// <summary>
            /// The getter reads the char pointer stored at the symbol address and decodes the text
            /// as UTF-8 on each get, with nothing cached.
            /// </summary>
            public static unsafe string B_APP_MIME_TYPE
            {
                get
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_APP_MIME_TYPE;
                    return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, *__ptr);
                }
                
                set
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_APP_MIME_TYPE;
                    // Encodes value as UTF-8; a null value throws from GetBytes before anything is
                    // allocated.
                    var __bytes = Encoding.UTF8.GetBytes(value);
                    // One extra byte holds the terminating zero written below, so a 5-byte string
                    // takes 6 bytes.
                    var __mem = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __mem, __bytes.Length);
                    // The terminating zero is written before the pointer is swapped, so the string
                    // is complete when the global starts pointing at it.
                    Marshal.WriteByte(__mem + __bytes.Length, 0);
                    *__ptr = __mem;
                }
            }
            
            /// <summary>
            /// Same read and replace pattern as B_APP_MIME_TYPE, against the B_PEF_APP_MIME_TYPE
            /// symbol.
            /// </summary>
            public static unsafe string B_PEF_APP_MIME_TYPE
            {
                get
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_PEF_APP_MIME_TYPE;
                    return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, *__ptr);
                }
                
                set
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_PEF_APP_MIME_TYPE;
                    // Encodes, allocates length plus one, copies and terminates exactly as the
                    // B_APP_MIME_TYPE setter does.
                    var __bytes = Encoding.UTF8.GetBytes(value);
                    var __mem = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __mem, __bytes.Length);
                    Marshal.WriteByte(__mem + __bytes.Length, 0);
                    *__ptr = __mem;
                }
            }
            
            /// <summary>
            /// Same pattern as B_APP_MIME_TYPE, against the B_PE_APP_MIME_TYPE symbol.
            /// </summary>
            public static unsafe string B_PE_APP_MIME_TYPE
            {
                get
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_PE_APP_MIME_TYPE;
                    return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, *__ptr);
                }
                
                set
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_PE_APP_MIME_TYPE;
                    // A null value throws here, leaving the native global unchanged.
                    var __bytes = Encoding.UTF8.GetBytes(value);
                    var __mem = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __mem, __bytes.Length);
                    Marshal.WriteByte(__mem + __bytes.Length, 0);
                    *__ptr = __mem;
                }
            }
            
            /// <summary>
            /// Same pattern as B_APP_MIME_TYPE, against the B_ELF_APP_MIME_TYPE symbol.
            /// </summary>
            public static unsafe string B_ELF_APP_MIME_TYPE
            {
                get
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_ELF_APP_MIME_TYPE;
                    return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, *__ptr);
                }
                
                set
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_ELF_APP_MIME_TYPE;
                    // The new buffer replaces the stored pointer only after it is fully written.
                    var __bytes = Encoding.UTF8.GetBytes(value);
                    var __mem = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __mem, __bytes.Length);
                    Marshal.WriteByte(__mem + __bytes.Length, 0);
                    *__ptr = __mem;
                }
            }
            
            /// <summary>
            /// Same pattern as B_APP_MIME_TYPE, against the B_RESOURCE_MIME_TYPE symbol.
            /// </summary>
            public static unsafe string B_RESOURCE_MIME_TYPE
            {
                get
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_RESOURCE_MIME_TYPE;
                    return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, *__ptr);
                }
                
                set
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_RESOURCE_MIME_TYPE;
                    // UTF-8 bytes without a terminator; the zero byte is added after the copy.
                    var __bytes = Encoding.UTF8.GetBytes(value);
                    var __mem = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __mem, __bytes.Length);
                    Marshal.WriteByte(__mem + __bytes.Length, 0);
                    *__ptr = __mem;
                }
            }
            
            /// <summary>
            /// Same pattern as B_APP_MIME_TYPE, against the B_FILE_MIME_TYPE symbol; a get after a
            /// set returns the text just written.
            /// </summary>
            public static unsafe string B_FILE_MIME_TYPE
            {
                get
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_FILE_MIME_TYPE;
                    return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, *__ptr);
                }
                
                set
                {
                    var __ptr = (IntPtr*)global::Fentato.Storage.__Symbols.be._B_FILE_MIME_TYPE;
                    // An empty string still allocates one byte holding only the terminating zero.
                    var __bytes = Encoding.UTF8.GetBytes(value);
                    var __mem = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __mem, __bytes.Length);
                    Marshal.WriteByte(__mem + __bytes.Length, 0);
                    *__ptr = __mem;
                }
            }
        }
    }
}
