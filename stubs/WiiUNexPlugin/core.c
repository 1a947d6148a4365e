/* Stand-in for the console's native online plugin: the result queue, the poll, start-up, sign-in
   and the settings. Every request is accepted and its result is handed over at the next
   UpdateNexPiaPlugin poll; a result's memory lives until InitAsyncResultByAsyncId.
   Settings: WIIU_PRINCIPAL_ID (the signed-in principal id, default 1000001) and
   WIIU_NEX_UNREACHABLE=1 (every request ends with a network error). */
#include <time.h>
#include "plugin.h"

#define UNREACHABLE_ERROR 1189999u

static Result *pending, *delivered;
static CppArray pollList;
static AsyncResult *pollItems;

uint32_t own_pid(void)
{
	const char *s = getenv("WIIU_PRINCIPAL_ID");
	return s && *s ? (uint32_t)strtoul(s, NULL, 10) : 1000001u;
}

uint64_t own_uid(void)
{
	return 0x0005000000000000ull | own_pid();
}

int unreachable(void)
{
	const char *s = getenv("WIIU_NEX_UNREACHABLE");
	return s && *s && strcmp(s, "0") != 0;
}

Result *accept_request(uint32_t asyncId, int asyncNum)
{
	Result *r = calloc(1, sizeof(Result));
	Result **tail = &pending;
	r->r.asyncId = asyncId;
	r->r.asyncNum = asyncNum;
	if (unreachable())
		r->r.netErrCode = UNREACHABLE_ERROR;
	while (*tail)
		tail = &(*tail)->next;
	*tail = r;
	return r;
}

void fail(Result *r, int32_t returnCode)
{
	r->r.returnCode = returnCode;
}

void *ralloc(Result *r, size_t size)
{
	void *p = calloc(1, size ? size : 1);
	r->blocks = realloc(r->blocks, sizeof(void *) * (r->nblocks + 1));
	r->blocks[r->nblocks++] = p;
	return p;
}

CppArray *rarray(Result *r, int count, size_t size, void **elems)
{
	CppArray *a = ralloc(r, sizeof(CppArray));
	a->count = count;
	a->ptr = count > 0 ? ralloc(r, count * size) : NULL;
	if (elems)
		*elems = a->ptr;
	return a;
}

CppArray_INT *rwrap(Result *r, CppArray *a)
{
	CppArray_INT *w = ralloc(r, sizeof(CppArray_INT));
	w->ptr = a;
	return w;
}

CppArray *rstring(Result *r, Str s)
{
	uint16_t *c;
	CppArray *a;
	if (s.n == 0)
		return rarray(r, 0, 2, NULL);
	a = rarray(r, s.n + 1, 2, (void **)&c);
	memcpy(c, s.s, s.n * 2);
	return a;
}

CppArray *rbytes(Result *r, const uint8_t *data, int n)
{
	void *e;
	CppArray *a = rarray(r, n, 1, &e);
	if (n > 0)
		memcpy(e, data, n);
	return a;
}

Str str_copy(const CppArray *a)
{
	Str s = { 0, NULL };
	if (a && a->ptr && a->count > 0) {
		s.n = a->count;
		while (s.n > 0 && ((uint16_t *)a->ptr)[s.n - 1] == 0)
			s.n--;
		s.s = malloc(s.n * 2 + 2);
		memcpy(s.s, a->ptr, s.n * 2);
	}
	return s;
}

int str_eq(Str a, Str b)
{
	return a.n == b.n && (a.n == 0 || memcmp(a.s, b.s, a.n * 2) == 0);
}

void str_free(Str *s)
{
	free(s->s);
	s->s = NULL;
	s->n = 0;
}

int list_copy(const CppArray *a, size_t size, void **out)
{
	int n = a && a->ptr ? a->count : 0;
	*out = malloc(n * size + 1);
	if (n > 0)
		memcpy(*out, a->ptr, n * size);
	return n;
}

/* Hands over every result queued before this poll, as a list header of AsyncResult. */
API int UpdateNexPiaPlugin(CppArray **pAsyncResult)
{
	int n = 0, i = 0;
	Result *r, **tail = &delivered;
	pia_poll();
	for (r = pending; r; r = r->next)
		n++;
	*pAsyncResult = NULL;
	if (n == 0)
		return 1;
	free(pollItems);
	pollItems = malloc(n * sizeof(AsyncResult));
	for (r = pending; r; r = r->next)
		pollItems[i++] = r->r;
	while (*tail)
		tail = &(*tail)->next;
	*tail = pending;
	pending = NULL;
	pollList.count = n;
	pollList.ptr = pollItems;
	*pAsyncResult = &pollList;
	return 1;
}

API void InitAsyncResultByAsyncId(uint32_t asyncId)
{
	Result **p = &delivered;
	while (*p && (*p)->r.asyncId != asyncId)
		p = &(*p)->next;
	if (*p) {
		Result *r = *p;
		int i;
		*p = r->next;
		for (i = 0; i < r->nblocks; i++)
			free(r->blocks[i]);
		free(r->blocks);
		free(r);
	}
}

uint32_t *ruint(Result *r, uint32_t v)
{
	uint32_t *p = ralloc(r, 4);
	*p = v;
	return p;
}

/* ---- start-up and sign-in ---- */

API int InitializeNex(uint32_t libFlag, uint32_t asyncId, int interval)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_INITIALIZENEX);
	return 1;
}

API int FinalizeNex(uint32_t libFlag, uint32_t asyncId)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_FINALIZENEX);
	return 1;
}

API int NGSLoginAsync(void *info, uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_NGSLOGIN);
	if (!r->r.netErrCode)
		r->r.pParam1 = ruint(r, own_pid());
	return 1;
}

API int GetNexUniqueIDAsync(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_ACQUIRENEXUNIQUEID);
	uint64_t *uid = ralloc(r, 8);
	*uid = own_uid();
	r->r.pParam1 = uid;
	return 1;
}

API int NGSLogoutAsync(uint32_t asyncId)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_NGSLOGOUT);
	return 1;
}

API int TestConnectivityAsync(uint32_t asyncId)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_TESTCONNECTIVITY);
	return 1;
}

API int GetGameServerTime(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETGAMESERVERTIME);
	time_t now = time(NULL);
	struct tm t;
	uint8_t *d = ralloc(r, 8);
	gmtime_r(&now, &t);
	*(int16_t *)d = (int16_t)(t.tm_year + 1900);
	d[2] = t.tm_mon + 1;
	d[3] = t.tm_mday;
	d[4] = t.tm_hour;
	d[5] = t.tm_min;
	d[6] = t.tm_sec;
	r->r.pParam1 = d;
	return 1;
}

static int loginDataCache;

API int EnableLoginDataCache(uint32_t asyncId)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_ENABLELOGINDATACACHE);
	loginDataCache = 1;
	return 1;
}

API int DisableLoginDataCache(uint32_t asyncId)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_DISABLELOGINDATACACHE);
	loginDataCache = 0;
	return 1;
}

API int IsAbleLoginDataCache(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_ISABLELOGINDATACACHE);
	r->r.pParam1 = ruint(r, loginDataCache);
	return 1;
}

/* ---- DataStore settings: kept and returned ---- */

static uint32_t httpThreadPriority = 16, relayBufferSize = 16384, httpBufferSize = 32768;

API int DataStore_SetHttpThreadPriority(uint32_t asyncId, uint32_t priority)
{
	if (!accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SETHTTPTHREADPRIORITY)->r.netErrCode)
		httpThreadPriority = priority;
	return 1;
}

API int DataStore_GetHttpThreadPriority(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETHTTPTHREADPRIORITY);
	r->r.pParam1 = ruint(r, httpThreadPriority);
	return 1;
}

API int DataStore_SetRelayBufferSize(uint32_t asyncId, uint32_t bufferSize)
{
	if (!accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SETRELAYBUFFERSIZE)->r.netErrCode)
		relayBufferSize = bufferSize;
	return 1;
}

API int DataStore_GetRelayBufferSize(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETRELAYBUFFERSIZE);
	r->r.pParam1 = ruint(r, relayBufferSize);
	return 1;
}

API int DataStore_SetHttpBufferSize(uint32_t asyncId, uint32_t bufferSize)
{
	if (!accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SETHTTPBUFFERSIZE)->r.netErrCode)
		httpBufferSize = bufferSize;
	return 1;
}

API int DataStore_GetHttpBufferSize(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETHTTPBUFFERSIZE);
	r->r.pParam1 = ruint(r, httpBufferSize);
	return 1;
}

API int DataStore_SetDataTransferTimeout(uint32_t asyncId, uint32_t bytesPerSecond, int32_t minimumMilliSecond)
{
	accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SETDATATRANSFERTIMEOUT);
	return 1;
}
