/*
 * Flat table of numeric constants for threads, CPUs, topology, timeouts, semaphores, alarms,
 * object events, images, debugging and media priorities. Many groups equal members of the typed
 * enums in this namespace; for example B_CPU_x86_64 and CpuPlatform.CpuX8664 are both 2, so the
 * two must change together. Values from different groups overlap freely, so a bare number has
 * meaning only within its group. Because these are const, each value is copied into a caller when
 * the caller is compiled.
 */
namespace Fentato.Kernel
{
    public static class Symbols
    {
        /// <summary>
        /// Thread states 1 to 6, equal to the ThreadState members. No state constant is zero.
        /// </summary>
        public const uint B_THREAD_RUNNING = 1;
        public const uint B_THREAD_READY = 2;
        public const uint B_THREAD_RECEIVING = 3;
        public const uint B_THREAD_ASLEEP = 4;
        public const uint B_THREAD_SUSPENDED = 5;
        public const uint B_THREAD_WAITING = 6;

        /// <summary>
        /// Architecture codes, equal to the CpuPlatform members one for one.
        /// </summary>
        public const uint B_CPU_UNKNOWN = 0;
        public const uint B_CPU_x86 = 1;
        public const uint B_CPU_x86_64 = 2;
        public const uint B_CPU_PPC = 3;
        public const uint B_CPU_PPC_64 = 4;
        public const uint B_CPU_M68K = 5;
        public const uint B_CPU_ARM = 6;
        public const uint B_CPU_ARM_64 = 7;
        public const uint B_CPU_ALPHA = 8;
        public const uint B_CPU_MIPS = 9;
        public const uint B_CPU_SH = 10;
        public const uint B_CPU_SPARC = 11;
        public const uint B_CPU_RISC_V = 12;
        /// <summary>
        /// Vendor codes, equal to the CpuVendor members one for one.
        /// </summary>
        public const uint B_CPU_VENDOR_UNKNOWN = 0;
        public const uint B_CPU_VENDOR_AMD = 1;
        public const uint B_CPU_VENDOR_CYRIX = 2;
        public const uint B_CPU_VENDOR_IDT = 3;
        public const uint B_CPU_VENDOR_INTEL = 4;
        public const uint B_CPU_VENDOR_NATIONAL_SEMICONDUCTOR = 5;
        public const uint B_CPU_VENDOR_RISE = 6;
        public const uint B_CPU_VENDOR_TRANSMETA = 7;
        public const uint B_CPU_VENDOR_VIA = 8;
        public const uint B_CPU_VENDOR_IBM = 9;
        public const uint B_CPU_VENDOR_MOTOROLA = 10;
        public const uint B_CPU_VENDOR_NEC = 11;
        public const uint B_CPU_VENDOR_HYGON = 12;
        public const uint B_CPU_VENDOR_SUN = 13;
        public const uint B_CPU_VENDOR_FUJITSU = 14;
        /// <summary>
        /// Topology levels, equal to the TopologyLevelType members.
        /// </summary>
        public const uint B_TOPOLOGY_UNKNOWN = 0;
        public const uint B_TOPOLOGY_ROOT = 1;
        public const uint B_TOPOLOGY_SMT = 2;
        public const uint B_TOPOLOGY_CORE = 3;
        public const uint B_TOPOLOGY_PACKAGE = 4;
        /// <summary>
        /// B_TIMEOUT and B_RELATIVE_TIMEOUT share the value 8, so either name yields the same bit.
        /// </summary>
        public const uint B_TIMEOUT = 8;
        public const uint B_RELATIVE_TIMEOUT = 8;
        /// <summary>
        /// Absolute timeout is bit value 16 and the real-time base is 64. The absolute real-time
        /// timeout below is their sum: 16 + 64 = 80.
        /// </summary>
        public const uint B_ABSOLUTE_TIMEOUT = 16;
        public const uint B_TIMEOUT_REAL_TIME_BASE = 64;
        public const uint B_ABSOLUTE_REAL_TIME_TIMEOUT = 80;
        /// <summary>
        /// B_CAN_INTERRUPT, B_DO_NOT_RESCHEDULE, B_CHECK_PERMISSION and B_KILL_CAN_INTERRUPT are
        /// the separate bits 1, 2, 4 and 32.
        /// </summary>
        public const uint B_CAN_INTERRUPT = 1;
        public const uint B_CHECK_PERMISSION = 4;
        public const uint B_KILL_CAN_INTERRUPT = 32;
        public const uint B_DO_NOT_RESCHEDULE = 2;
        /// <summary>
        /// B_RELEASE_ALL (8) and B_RELEASE_IF_WAITING_ONLY (16) equal B_TIMEOUT and
        /// B_ABSOLUTE_TIMEOUT, so a flags word cannot tell them apart by value alone.
        /// </summary>
        public const uint B_RELEASE_ALL = 8;
        public const uint B_RELEASE_IF_WAITING_ONLY = 16;
        /// <summary>
        /// The usage selectors are signed int, unlike the rest of the table. Self is 0 and children
        /// is -1, which no uint could hold.
        /// </summary>
        public const int B_TEAM_USAGE_SELF = 0;
        public const int B_TEAM_USAGE_CHILDREN = -1;
        /// <summary>
        /// Alarm modes are choices, not bits: 1 | 2 gives 3, which is the periodic mode.
        /// </summary>
        public const uint B_ONE_SHOT_ABSOLUTE_ALARM = 1;
        public const uint B_ONE_SHOT_RELATIVE_ALARM = 2;
        public const uint B_PERIODIC_ALARM = 3;
        /// <summary>
        /// Object type codes 0 to 3. The file-descriptor type is zero.
        /// </summary>
        public const uint B_OBJECT_TYPE_FD = 0;
        public const uint B_OBJECT_TYPE_SEMAPHORE = 1;
        public const uint B_OBJECT_TYPE_PORT = 2;
        public const uint B_OBJECT_TYPE_THREAD = 3;
        /// <summary>
        /// Event bits 1 to 128, each a distinct power of two, so they combine; for example read |
        /// write is 3.
        /// </summary>
        public const uint B_EVENT_READ = 1;
        public const uint B_EVENT_WRITE = 2;
        public const uint B_EVENT_ERROR = 4;
        public const uint B_EVENT_PRIORITY_READ = 8;
        public const uint B_EVENT_PRIORITY_WRITE = 16;
        public const uint B_EVENT_HIGH_PRIORITY_READ = 32;
        public const uint B_EVENT_HIGH_PRIORITY_WRITE = 64;
        public const uint B_EVENT_DISCONNECTED = 128;
        /// <summary>
        /// Acquire-semaphore reuses 1, the read bit's value. Invalid is 4096, well above the other
        /// event bits.
        /// </summary>
        public const uint B_EVENT_ACQUIRE_SEMAPHORE = 1;
        public const uint B_EVENT_INVALID = 4096;
        /// <summary>
        /// Image kinds, equal to ImageType and likewise starting at 1.
        /// </summary>
        public const uint B_APP_IMAGE = 1;
        public const uint B_LIBRARY_IMAGE = 2;
        public const uint B_ADD_ON_IMAGE = 3;
        public const uint B_SYSTEM_IMAGE = 4;
        /// <summary>
        /// Debugger message codes 0 to 17, equal to DebugDebuggerMessage.
        /// </summary>
        public const uint B_DEBUGGER_MESSAGE_THREAD_DEBUGGED = 0;
        public const uint B_DEBUGGER_MESSAGE_DEBUGGER_CALL = 1;
        public const uint B_DEBUGGER_MESSAGE_BREAKPOINT_HIT = 2;
        public const uint B_DEBUGGER_MESSAGE_WATCHPOINT_HIT = 3;
        public const uint B_DEBUGGER_MESSAGE_SINGLE_STEP = 4;
        public const uint B_DEBUGGER_MESSAGE_PRE_SYSCALL = 5;
        public const uint B_DEBUGGER_MESSAGE_POST_SYSCALL = 6;
        public const uint B_DEBUGGER_MESSAGE_SIGNAL_RECEIVED = 7;
        public const uint B_DEBUGGER_MESSAGE_EXCEPTION_OCCURRED = 8;
        public const uint B_DEBUGGER_MESSAGE_TEAM_CREATED = 9;
        public const uint B_DEBUGGER_MESSAGE_TEAM_DELETED = 10;
        public const uint B_DEBUGGER_MESSAGE_TEAM_EXEC = 11;
        public const uint B_DEBUGGER_MESSAGE_THREAD_CREATED = 12;
        public const uint B_DEBUGGER_MESSAGE_THREAD_DELETED = 13;
        public const uint B_DEBUGGER_MESSAGE_IMAGE_CREATED = 14;
        public const uint B_DEBUGGER_MESSAGE_IMAGE_DELETED = 15;
        public const uint B_DEBUGGER_MESSAGE_PROFILER_UPDATE = 16;
        public const uint B_DEBUGGER_MESSAGE_HANDED_OVER = 17;
        /// <summary>
        /// Signal mask operations, equal to DebugSignalMaskOp.
        /// </summary>
        public const uint B_DEBUG_SIGNAL_MASK_AND = 0;
        public const uint B_DEBUG_SIGNAL_MASK_OR = 1;
        public const uint B_DEBUG_SIGNAL_MASK_SET = 2;
        /// <summary>
        /// Exception codes 0 to 11, equal to DebugExceptionType.
        /// </summary>
        public const uint B_NON_MASKABLE_INTERRUPT = 0;
        public const uint B_MACHINE_CHECK_EXCEPTION = 1;
        public const uint B_SEGMENT_VIOLATION = 2;
        public const uint B_ALIGNMENT_EXCEPTION = 3;
        public const uint B_DIVIDE_ERROR = 4;
        public const uint B_OVERFLOW_EXCEPTION = 5;
        public const uint B_BOUNDS_CHECK_EXCEPTION = 6;
        public const uint B_INVALID_OPCODE_EXCEPTION = 7;
        public const uint B_SEGMENT_NOT_PRESENT = 8;
        public const uint B_STACK_FAULT = 9;
        public const uint B_GENERAL_PROTECTION_FAULT = 10;
        public const uint B_FLOATING_POINT_EXCEPTION = 11;
        /// <summary>
        /// Team debug flags all lie in the upper 16 bits, from 65536 (bit 16) to 16777216 (bit 24).
        /// No constant here uses bit 23.
        /// </summary>
        public const uint B_TEAM_DEBUG_SIGNALS = 65536;
        public const uint B_TEAM_DEBUG_PRE_SYSCALL = 131072;
        public const uint B_TEAM_DEBUG_POST_SYSCALL = 262144;
        public const uint B_TEAM_DEBUG_TEAM_CREATION = 524288;
        public const uint B_TEAM_DEBUG_THREADS = 1048576;
        public const uint B_TEAM_DEBUG_IMAGES = 2097152;
        public const uint B_TEAM_DEBUG_PREVENT_EXIT = 4194304;
        public const uint B_TEAM_DEBUG_STOP_NEW_THREADS = 16777216;
        /// <summary>
        /// The user flag mask is 0xFFFF0000, the upper 16 bits. ANDing it with any team flag above
        /// keeps that flag; for example, B_TEAM_DEBUG_THREADS &amp; mask is 1048576.
        /// </summary>
        public const uint B_TEAM_DEBUG_USER_FLAG_MASK = 4294901760;
        /// <summary>
        /// Thread debug flags use bits 16, 17, 20 and 21 and share values with the team flags. For
        /// example, 65536 is both B_THREAD_DEBUG_PRE_SYSCALL and B_TEAM_DEBUG_SIGNALS.
        /// </summary>
        public const uint B_THREAD_DEBUG_PRE_SYSCALL = 65536;
        public const uint B_THREAD_DEBUG_POST_SYSCALL = 131072;
        public const uint B_THREAD_DEBUG_STOP_CHILD_THREADS = 1048576;
        public const uint B_THREAD_DEBUG_SYSCALL_TRACE_CHILD_THREADS = 2097152;
        public const uint B_THREAD_DEBUG_USER_FLAG_MASK = 4294901760;
        /// <summary>
        /// Handle and ignore are the choices 0 and 1, not bits under the upper-half mask.
        /// </summary>
        public const uint B_THREAD_DEBUG_HANDLE_EVENT = 0;
        public const uint B_THREAD_DEBUG_IGNORE_EVENT = 1;
        /// <summary>
        /// Watchpoint kinds 0 to 2. Read-write has its own code, 2, rather than read | write, which
        /// would be 1.
        /// </summary>
        public const uint B_DATA_READ_WATCHPOINT = 0;
        public const uint B_DATA_WRITE_WATCHPOINT = 1;
        public const uint B_DATA_READ_WRITE_WATCHPOINT = 2;
        public const uint B_MAX_READ_WRITE_MEMORY_SIZE = 1024;
        /// <summary>
        /// Nub request codes 0 to 18, equal to DebugNubMessage.
        /// </summary>
        public const uint B_DEBUG_MESSAGE_READ_MEMORY = 0;
        public const uint B_DEBUG_MESSAGE_WRITE_MEMORY = 1;
        public const uint B_DEBUG_MESSAGE_SET_TEAM_FLAGS = 2;
        public const uint B_DEBUG_MESSAGE_SET_THREAD_FLAGS = 3;
        public const uint B_DEBUG_MESSAGE_CONTINUE_THREAD = 4;
        public const uint B_DEBUG_MESSAGE_SET_CPU_STATE = 5;
        public const uint B_DEBUG_MESSAGE_GET_CPU_STATE = 6;
        public const uint B_DEBUG_MESSAGE_SET_BREAKPOINT = 7;
        public const uint B_DEBUG_MESSAGE_CLEAR_BREAKPOINT = 8;
        public const uint B_DEBUG_MESSAGE_SET_WATCHPOINT = 9;
        public const uint B_DEBUG_MESSAGE_CLEAR_WATCHPOINT = 10;
        public const uint B_DEBUG_MESSAGE_SET_SIGNAL_MASKS = 11;
        public const uint B_DEBUG_MESSAGE_GET_SIGNAL_MASKS = 12;
        public const uint B_DEBUG_MESSAGE_SET_SIGNAL_HANDLER = 13;
        public const uint B_DEBUG_MESSAGE_GET_SIGNAL_HANDLER = 14;
        public const uint B_DEBUG_MESSAGE_PREPARE_HANDOVER = 15;
        public const uint B_DEBUG_START_PROFILER = 16;
        public const uint B_DEBUG_STOP_PROFILER = 17;
        public const uint B_DEBUG_WRITE_CORE_FILE = 18;
        /// <summary>
        /// The profile event base is 0x80000000, the top bit. The parameter mask, 65535, keeps the
        /// low 16 bits.
        /// </summary>
        public const uint B_DEBUG_PROFILE_EVENT_BASE = 2147483648;
        public const uint B_DEBUG_PROFILE_EVENT_PARAMETER_MASK = 65535;
        /// <summary>
        /// 2147549185 is 0x80010001, the base plus 65536 plus 1, so ANDing it with the parameter
        /// mask gives 1.
        /// </summary>
        public const uint B_DEBUG_PROFILE_IMAGE_EVENT = 2147549185;
        /// <summary>
        /// Media priority bits, equal to BeTaskFlags. The default is zero and the rest are powers
        /// of two from 1 to 2048.
        /// </summary>
        public const uint B_DEFAULT_MEDIA_PRIORITY = 0;
        public const uint B_OFFLINE_PROCESSING = 1;
        public const uint B_STATUS_RENDERING = 2;
        public const uint B_USER_INPUT_HANDLING = 4;
        public const uint B_LIVE_VIDEO_MANIPULATION = 8;
        public const uint B_VIDEO_PLAYBACK = 16;
        public const uint B_VIDEO_RECORDING = 32;
        public const uint B_LIVE_AUDIO_MANIPULATION = 64;
        public const uint B_AUDIO_PLAYBACK = 128;
        public const uint B_AUDIO_RECORDING = 256;
        public const uint B_LIVE_3D_RENDERING = 512;
        public const uint B_NUMBER_CRUNCHING = 1024;
        public const uint B_MIDI_PROCESSING = 2048;
    }
}
