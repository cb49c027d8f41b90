/*
 * Stand-in for the module's native half and the Windows and C runtime calls it makes, which are
 * not part of this project. Built by the 32-bit root's gcc into libtsnative.so, to which
 * libts.dll.config maps the library's own name and KERNEL32.dll. What libc does as the module
 * expects (memcpy, strlen, malloc, strcmp, abort, ...) resolves to libc itself; this file holds
 * only what differs from libc or is missing from it, and only what the module calls.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#if defined(__i386__)
#define THISCALL __attribute__((thiscall))
#else
#define THISCALL
#endif

_Static_assert(sizeof(pthread_mutex_t) <= 24, "a guard lock holds its mutex in 24 bytes");

/* A native C++ exception cannot unwind through Mono's frames: report it and stop, as an
   unhandled one would. */
static void fail(const char *reason)
{
	fprintf(stderr, "%s\n", reason);
	abort();
}

void ThrowBadAlloc(void)
{
	fail("bad allocation");
}

void RaiseStdError(const char *message)
{
	fail(message);
}

void _invalid_parameter_noinfo_noreturn(void)
{
	fail("invalid parameter");
}

void *new(unsigned int size)
{
	void *block = malloc(size != 0 ? size : 1);
	if (block == NULL)
		ThrowBadAlloc();
	return block;
}

void delete(void *block, unsigned int size)
{
	(void)size;
	free(block);
}

/* Windows wide characters are 2 bytes, not libc's 4. */
unsigned int wcslen(const uint16_t *text)
{
	const uint16_t *end = text;
	while (*end != 0)
		end++;
	return (unsigned int)(end - text);
}

static uintptr_t pointer_cookie;

void __security_init_cookie(void)
{
	if (pointer_cookie == 0)
		pointer_cookie = ((uintptr_t)getpid() * 2654435761u) ^ (uintptr_t)time(NULL) ^ (uintptr_t)&pointer_cookie;
}

void *EncodePointer(void *pointer)
{
	__security_init_cookie();
	return (void *)((uintptr_t)pointer ^ pointer_cookie);
}

void *DecodePointer(void *pointer)
{
	return EncodePointer(pointer);
}

/* TSGuardLock: a recursive mutex kept in the lock's 24 bytes. */
void *THISCALL GuardLockConstruct(pthread_mutex_t *lock)
{
	pthread_mutexattr_t attributes;
	pthread_mutexattr_init(&attributes);
	pthread_mutexattr_settype(&attributes, PTHREAD_MUTEX_RECURSIVE);
	pthread_mutex_init(lock, &attributes);
	pthread_mutexattr_destroy(&attributes);
	return lock;
}

void THISCALL GuardLockDestroy(pthread_mutex_t *lock)
{
	pthread_mutex_destroy(lock);
}

void THISCALL GuardLockAcquire(pthread_mutex_t *lock)
{
	pthread_mutex_lock(lock);
}

void THISCALL GuardLockRelease(pthread_mutex_t *lock)
{
	pthread_mutex_unlock(lock);
}

/* A CColumn owns nothing outside its 48 bytes: it is copied as it is and needs no clean-up. */
void *THISCALL ColumnNativeCopy(void *column, const void *source)
{
	return memcpy(column, source, 48);
}

void THISCALL ColumnNativeDestroy(void *column)
{
	(void)column;
}

char *NativeStrStr(const char *text, const char *part)
{
	return strstr(text, part);
}

/* exception_ptr: two words. */
void __ExceptionPtrCopy(void **target, void *const *source)
{
	target[0] = source[0];
	target[1] = source[1];
}

void __ExceptionPtrDestroy(void **pointer)
{
	pointer[0] = NULL;
	pointer[1] = NULL;
}

/* __std_exception_data: the message and whether the exception owns it. */
struct exception_data {
	char *what;
	char owned;
};

void __std_exception_destroy(struct exception_data *data)
{
	if (data->owned)
		free(data->what);
	data->what = NULL;
	data->owned = 0;
}

void _cexit(void)
{
	fflush(NULL);
}

struct tm *_localtime64(const long long *seconds)
{
	static struct tm result;
	time_t value = (time_t)*seconds;
	return localtime_r(&value, &result);
}
