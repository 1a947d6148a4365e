/* Stand-in for the game server's subscriber service: posted contents are kept with their topics,
   and each get returns, per request, the contents of its topic from the newest down. */
#include "plugin.h"

typedef struct { CppArray *topics, *contentBinary, *contentMessage; } PostContentParam;
typedef struct { int32_t size, offset; uint64_t minimumContentId; uint32_t topic; } GetContentParam;
typedef struct { CppArray *getContentParams; } GetContentsParam;
typedef struct { uint64_t contentId; CppArray *topics; } DeleteContentParam;
typedef struct { uint64_t contentId; uint32_t principalId; CppArray *contentBinary, *contentMessage; } Content;

typedef struct {
	uint64_t id;
	uint32_t pid;
	uint32_t *topics;
	int ntopics;
	uint8_t *binary;
	int nbinary;
	Str message;
} Kept;

static Kept *kept;
static int nkept;
static uint64_t nextContentId = 1;

static int has_topic(const Kept *k, uint32_t topic)
{
	int i;
	for (i = 0; i < k->ntopics; i++)
		if (k->topics[i] == topic)
			return 1;
	return 0;
}

API int Subscriber_PostContentAsync(PostContentParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SUBSCRIBER_POSTCONTENT);
	Kept k;
	uint64_t *id;
	if (r->r.netErrCode)
		return 1;
	k.id = nextContentId++;
	k.pid = own_pid();
	k.ntopics = list_copy(pParam->topics, 4, (void **)&k.topics);
	k.nbinary = list_copy(pParam->contentBinary, 1, (void **)&k.binary);
	k.message = str_copy(pParam->contentMessage);
	kept = realloc(kept, sizeof(Kept) * (nkept + 1));
	kept[nkept++] = k;
	id = ralloc(r, 8);
	*id = k.id;
	r->r.pParam1 = id;
	return 1;
}

API int Subscriber_GetContentsAsync(GetContentsParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SUBSCRIBER_GETCONTENTS);
	const CppArray *params = pParam->getContentParams;
	int i, j, n;
	void **outer;
	if (r->r.netErrCode)
		return 1;
	n = params->ptr ? params->count : 0;
	r->r.pParam1 = rwrap(r, rarray(r, n, sizeof(void *), (void **)&outer));
	for (i = 0; i < n; i++) {
		GetContentParam *g = (GetContentParam *)params->ptr + i;
		int count = 0, skipped = 0;
		void **inner;
		CppArray *a = rarray(r, nkept, sizeof(void *), (void **)&inner);
		for (j = nkept - 1; j >= 0 && count < g->size; j--) {
			Content *c;
			if (!has_topic(&kept[j], g->topic) || kept[j].id < g->minimumContentId)
				continue;
			if (skipped++ < g->offset)
				continue;
			c = ralloc(r, sizeof(Content));
			c->contentId = kept[j].id;
			c->principalId = kept[j].pid;
			c->contentBinary = rbytes(r, kept[j].binary, kept[j].nbinary);
			c->contentMessage = rstring(r, kept[j].message);
			inner[count++] = c;
		}
		a->count = count;
		outer[i] = rwrap(r, a);
	}
	return 1;
}

/* Takes the content off the given topics; a content left with no topic is dropped. */
API int Subscriber_DeleteContentAsync(DeleteContentParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SUBSCRIBER_DELETECONTENT);
	int i, j, t, found = 0;
	if (r->r.netErrCode)
		return 1;
	for (i = 0; i < nkept; i++) {
		Kept *k = &kept[i];
		if (k->id != pParam->contentId)
			continue;
		found = 1;
		for (t = 0; pParam->topics->ptr && t < pParam->topics->count; t++)
			for (j = 0; j < k->ntopics; j++)
				if (k->topics[j] == ((uint32_t *)pParam->topics->ptr)[t])
					k->topics[j--] = k->topics[--k->ntopics];
		if (k->ntopics == 0 || !pParam->topics->ptr) {
			free(k->topics);
			free(k->binary);
			str_free(&k->message);
			memmove(&kept[i], &kept[i + 1], sizeof(Kept) * (--nkept - i));
			i--;
		}
	}
	if (!found)
		fail(r, ERROR_BIT);
	return 1;
}
