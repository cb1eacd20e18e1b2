// FentatoGlue: a plain native stand-in of the GUI kit (the "be" library) for the 007 app's start.
// It holds only what that start touches: the application and window classes, laid out in the
// kit's virtual slot order (the managed bindings clone these vtables and patch their slots), their
// constructors, Run/Quit/QuitRequested/Show, the rect constructor and be_app. There is no display:
// a shown window stands for itself in the terminal, and the end of standard input closes the shown
// windows as their close buttons would, with a quit request to each.
// The build links it as libFentatoGlue.so and names it libbe.so and libtracker.so as well, the
// other libraries the bindings import.

#include <condition_variable>
#include <cstdint>
#include <cstdio>
#include <deque>
#include <iostream>
#include <mutex>
#include <set>
#include <string>
#include <thread>

typedef int32_t status_t;
typedef int32_t thread_id;
typedef uint32_t uint32;

enum window_look { B_TITLED_WINDOW_LOOK = 1 };
enum window_feel { B_NORMAL_WINDOW_FEEL = 0 };

static const uint32 B_QUIT_REQUESTED = 0x5F515251;  // '_QRQ'
static const uint32 _QUIT_ = 0x5F514954;            // '_QIT'
static const status_t B_OK = 0;
static const status_t B_ERROR = -1;

class BMessage;

class BRect {
public:
    float left, top, right, bottom;

    BRect();
    // User-provided, as in the kit: a BRect argument is passed by reference to a copy.
    BRect(const BRect& other) : left(other.left), top(other.top), right(other.right), bottom(other.bottom) {}
};

BRect::BRect() : left(0), top(0), right(-1), bottom(-1)
{
}

static void Say(const char* format, const std::string& name)
{
    std::printf(format, name.c_str());
    std::printf("\n");
    std::fflush(stdout);
}

// The slots the bindings use: BArchivable 0-6, BHandler 7-17, BLooper 18-32, then BApplication
// 33-49 or BWindow 33-57. The reserved virtuals keep those positions; the others do nothing here.
class BArchivable {
public:
    virtual ~BArchivable() {}
    virtual status_t Archive(BMessage*, bool) const { return B_ERROR; }
    virtual status_t Perform(uint32, void*) { return B_ERROR; }
    virtual status_t AllUnarchived(const BMessage*) { return B_OK; }
    virtual status_t AllArchived(BMessage*) const { return B_OK; }
private:
    virtual void _ReservedArchivable1() {}
};

class BHandler : public BArchivable {
public:
    virtual void MessageReceived(BMessage*) {}
    virtual void SetNextHandler(BHandler*) {}
    virtual void AddFilter(void*) {}
    virtual bool RemoveFilter(void*) { return false; }
    virtual void SetFilterList(void*) {}
    virtual BHandler* ResolveSpecifier(BMessage*, int32_t, BMessage*, int32_t, const char*) { return this; }
    virtual status_t GetSupportedSuites(BMessage*) { return B_OK; }
    virtual void SendNotices(uint32, const BMessage*) {}
private:
    virtual void _ReservedHandler1() {}
    virtual void _ReservedHandler2() {}
    virtual void _ReservedHandler3() {}
};

// The message loop of a looper: codes posted from any thread, handled on the looper's thread.
struct LoopState {
    std::mutex lock;
    std::condition_variable wake;
    std::deque<uint32> queue;
    std::thread::id thread;
    bool terminating = false;
};

class BLooper : public BHandler {
public:
    BLooper(const std::string& name) : fName(name), fState(new LoopState) {}
    ~BLooper() { delete fState; }

    virtual void DispatchMessage(BMessage*, BHandler*) {}

    // Starts the loop on a thread of its own; when the loop ends the looper deletes itself.
    virtual thread_id Run()
    {
        std::thread thread([this] {
            Loop();
            delete this;
        });
        fState->thread = thread.get_id();
        thread_id id = (thread_id) std::hash<std::thread::id>()(fState->thread);
        thread.detach();
        return id;
    }

    // On the looper's thread the loop ends after the current message; from any other thread
    // the quit is posted to the loop.
    virtual void Quit()
    {
        if (std::this_thread::get_id() == fState->thread)
            fState->terminating = true;
        else
            Post(_QUIT_);
    }

    virtual bool QuitRequested() { return true; }
    virtual void AddCommonFilter(void*) {}
    virtual bool RemoveCommonFilter(void*) { return false; }
    virtual void SetCommonFilterList(void*) {}

    void Post(uint32 what)
    {
        std::lock_guard<std::mutex> guard(fState->lock);
        fState->queue.push_back(what);
        fState->wake.notify_one();
    }

protected:
    // A quit request asks QuitRequested() (the managed override, through the patched slot) and
    // quits when it agrees.
    void Loop()
    {
        while (!fState->terminating) {
            uint32 what;
            {
                std::unique_lock<std::mutex> guard(fState->lock);
                fState->wake.wait(guard, [this] { return !fState->queue.empty(); });
                what = fState->queue.front();
                fState->queue.pop_front();
            }
            if (what == _QUIT_) {
                fState->terminating = true;
            } else if (what == B_QUIT_REQUESTED) {
                Say("FentatoGlue: %s: quit requested", fName);
                bool quit = QuitRequested();
                Say(quit ? "FentatoGlue: %s: QuitRequested() returned true" : "FentatoGlue: %s: QuitRequested() returned false", fName);
                if (quit)
                    Quit();
            }
        }
    }

    std::string fName;
    LoopState* fState;

private:
    virtual void _ReservedLooper1() {}
    virtual void _ReservedLooper2() {}
    virtual void _ReservedLooper3() {}
    virtual void _ReservedLooper4() {}
    virtual void _ReservedLooper5() {}
    virtual void _ReservedLooper6() {}
    virtual void _ReservedLooper7() {}
    virtual void _ReservedLooper8() {}
};

class BWindow;

// The windows alive and those shown, so that the application's loop returns only once its
// windows are gone, and the end of input can close the shown ones.
static std::mutex sWindowsLock;
static std::condition_variable sWindowsGone;
static std::set<BWindow*> sWindows;
static std::set<BWindow*> sShown;
static bool sScreenStarted = false;

class BApplication;
extern "C" BApplication* be_app;
BApplication* be_app = nullptr;

class BApplication : public BLooper {
public:
    BApplication(const char* signature);

    ~BApplication()
    {
        if (be_app == this)
            be_app = nullptr;
    }

    // The application's loop runs on the calling thread. It returns once the application has
    // quit and its windows are gone.
    virtual thread_id Run() override
    {
        fState->thread = std::this_thread::get_id();
        ReadyToRun();
        Loop();
        Say("FentatoGlue: %s: message loop ended", fName);
        std::unique_lock<std::mutex> guard(sWindowsLock);
        sWindowsGone.wait(guard, [] { return sWindows.empty(); });
        return 0;
    }

    virtual void Quit() override
    {
        Say("FentatoGlue: %s: Quit()", fName);
        BLooper::Quit();
    }

    virtual void Pulse() {}
    virtual void ReadyToRun() {}
    virtual void ArgvReceived(int32_t, char**) {}
    virtual void AppActivated(bool) {}
    virtual void RefsReceived(BMessage*) {}
    virtual void AboutRequested() {}

private:
    virtual void _ReservedApplication1() {}
    virtual void _ReservedApplication2() {}
    virtual void _ReservedApplication3() {}
    virtual void _ReservedApplication4() {}
    virtual void _ReservedApplication5() {}
    virtual void _ReservedApplication6() {}
    virtual void _ReservedApplication7() {}
    virtual void _ReservedApplication8() {}
    virtual void _ReservedApplication9() {}
    virtual void _ReservedApplication10() {}
    virtual void _ReservedApplication11() {}
};

BApplication::BApplication(const char* signature)
    : BLooper(std::string("application ") + (signature ? signature : ""))
{
    be_app = this;
    Say("FentatoGlue: %s created", fName);
}

// Stands for the screen: the end of standard input closes every shown window.
static void CloseShownWindowsAtEndOfInput();

class BWindow : public BLooper {
public:
    BWindow(BRect frame, const char* title, window_look look, window_feel feel, uint32 flags, uint32 workspace);

    ~BWindow()
    {
        Say("FentatoGlue: %s closed", fName);
        std::lock_guard<std::mutex> guard(sWindowsLock);
        sWindows.erase(this);
        sShown.erase(this);
        sWindowsGone.notify_all();
    }

    virtual void FrameMoved(void*) {}
    virtual void WorkspacesChanged(uint32, uint32) {}
    virtual void WorkspaceActivated(int32_t, bool) {}
    virtual void FrameResized(float, float) {}
    virtual void Minimize(bool) {}
    virtual void Zoom(void*, float, float) {}
    virtual void ScreenChanged(void*, int32_t) {}
    virtual void MenusBeginning() {}
    virtual void MenusEnded() {}
    virtual void WindowActivated(bool) {}

    // The first Show starts the window's loop.
    virtual void Show()
    {
        bool first;
        {
            std::lock_guard<std::mutex> guard(sWindowsLock);
            first = sShown.insert(this).second && !fRunning;
            fRunning = true;
        }
        Say("FentatoGlue: %s shown", fName);
        if (first) {
            Run();
            CloseShownWindowsAtEndOfInput();
        }
    }

    virtual void Hide()
    {
        std::lock_guard<std::mutex> guard(sWindowsLock);
        sShown.erase(this);
    }

    virtual void SetLayout(void*) {}

private:
    virtual void _ReservedWindow1() {}
    virtual void _ReservedWindow2() {}
    virtual void _ReservedWindow3() {}
    virtual void _ReservedWindow4() {}
    virtual void _ReservedWindow5() {}
    virtual void _ReservedWindow6() {}
    virtual void _ReservedWindow7() {}
    virtual void _ReservedWindow8() {}
    virtual void _ReservedWindow9() {}
    virtual void _ReservedWindow10() {}
    virtual void _ReservedWindow11() {}
    virtual void _ReservedWindow12() {}

    BRect fFrame;
    bool fRunning;
};

BWindow::BWindow(BRect frame, const char* title, window_look look, window_feel feel, uint32 flags, uint32 workspace)
    : BLooper(title ? std::string("window \"") + title + "\"" : std::string("window (untitled)")), fFrame(frame), fRunning(false)
{
    std::lock_guard<std::mutex> guard(sWindowsLock);
    sWindows.insert(this);
    std::printf("FentatoGlue: %s created, frame (%g, %g, %g, %g)\n", fName.c_str(), frame.left, frame.top, frame.right, frame.bottom);
    std::fflush(stdout);
}

static void CloseShownWindowsAtEndOfInput()
{
    {
        std::lock_guard<std::mutex> guard(sWindowsLock);
        if (sScreenStarted)
            return;
        sScreenStarted = true;
    }
    std::thread([] {
        std::string line;
        while (std::getline(std::cin, line)) {
        }
        std::lock_guard<std::mutex> guard(sWindowsLock);
        for (BWindow* window : sShown)
            window->Post(B_QUIT_REQUESTED);
    }).detach();
}

// The managed side allocates these objects itself, with the sizes of its layouts.
static_assert(sizeof(BApplication) <= 368, "BApplication must fit the bindings' 368 bytes");
static_assert(sizeof(BWindow) <= 504, "BWindow must fit the bindings' 504 bytes");
