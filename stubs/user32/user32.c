/*
 * user32.c - a stand-in for Windows' user32.dll SendMessage under Mono,
 * written for the TC65 configurator.
 *
 * MainF and ecLogger hand log text to the main form with
 * [DllImport("user32.dll")] SendMessage(hWnd, 2020, BSTR, lParam). Mono would
 * bind that to libMonoSupportW.so, which only prints the call. Built as
 * libuser32.so beside TC65Conf.exe, this library is found first; its
 * SendMessage hands the message to Windows Forms' own
 * System.Windows.Forms.XplatUI.SendMessage, which runs the window's WndProc
 * on the window's UI thread: at once when called on that thread (returning
 * m.Result), queued in order when called from another thread (returning 0
 * without waiting, unlike Windows).
 *
 * The mono_* symbols are left undefined here: they are taken from the running
 * mono process (the mono executable exports them). Do not link libmono.
 */
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/debug-helpers.h>

/*
 * Exported by mono but not in its installed headers. A P/Invoke call leaves
 * the thread in GC-safe ("blocking") state under Mono's hybrid suspend, where
 * runtime calls abort; attach_coop attaches the thread if it is not yet
 * (with mono_thread_attach) and switches it back to running; detach_coop
 * undoes that before returning to managed code.
 */
void *mono_threads_attach_coop(MonoDomain *domain, void **dummy);
void mono_threads_detach_coop(void *cookie, void **dummy);

#define XPLATUI_SENDMESSAGE \
    "System.Windows.Forms.XplatUI:SendMessage(intptr,System.Windows.Forms.Msg,intptr,intptr)"

static MonoMethod *send_method; /* cached after the first lookup */

static void find_swf(void *assembly, void *user_data)
{
    MonoImage **image = user_data;
    MonoAssemblyName *name = mono_assembly_get_name(assembly);

    if (*image == NULL && strcmp(mono_assembly_name_get_name(name), "System.Windows.Forms") == 0)
        *image = mono_assembly_get_image(assembly);
}

static MonoMethod *find_send_method(void)
{
    MonoImage *image = NULL;
    MonoMethodDesc *desc;
    MonoMethod *method;

    mono_assembly_foreach(find_swf, &image);
    if (image == NULL)
        return NULL;
    desc = mono_method_desc_new(XPLATUI_SENDMESSAGE, 1);
    method = mono_method_desc_search_in_image(desc, image);
    mono_method_desc_free(desc);
    return method;
}

void *SendMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    void *args[4] = { &hwnd, &msg, &wparam, &lparam };
    void *result = NULL;
    void *dummy;
    void *cookie = mono_threads_attach_coop(mono_get_root_domain(), &dummy);

    if (send_method == NULL)
        send_method = find_send_method();
    if (send_method != NULL) {
        MonoObject *exc = NULL;
        MonoObject *ret = mono_runtime_invoke(send_method, NULL, args, &exc);

        if (exc == NULL && ret != NULL)
            result = *(void **)mono_object_unbox(ret);
    }

    mono_threads_detach_coop(cookie, &dummy);
    return result;
}
