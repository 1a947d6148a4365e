/* Stand-in for the console's peer-to-peer library and its matchmaking server, with one local
   station: a created session is found by browse and joined by join, leave ends it, and the join
   and leave events come out of Session_Update; clone element values set are received back with
   their lock states, and sync data set for a frame is received back at the next poll. */
#include <stdio.h>
#include "plugin.h"

#define STATION_ID_INVALID 0xFFFFFFFFFFFFFFFDull
#define ATTRIBUTE_NUM 6
enum { EVENT_JOIN = 0, EVENT_LEAVE = 1 };
enum { STATUS_NOT_CONNECTED = 0, STATUS_CONNECTED_SESSION = 1 };
enum { SYNC_NOT_SYNCHRONIZED = 0, SYNC_SYNCHRONIZED = 3, SYNC_ENDED_ALONE = 5 };

typedef struct {
	CppArray *attributes, *description, *userPassword, *applicationData;
	uint32_t disconnectionRate, nintendoCountryCode, ratingValue, sessionType, violationRate, gameMode, communityId;
	uint16_t maxParticipants, minParticipants;
	uint8_t selectionPriority, openParticipation, geoIp;
} CreateSetting;
typedef struct {
	void *maxParticipants, *minParticipants; CppArray *attributeList;
	uint32_t gameMode, communityId, sessionType, selectionMethod, resultRangeOffset, resultRangeSize;
	uint8_t excludeNonHostPid, excludeUserPasswordSet, openedOnly, vacantOnly;
} SearchCriteria;
typedef struct { uint32_t sessionId; CppArray *userPassword, *systemPassword; } JoinSetting;
typedef struct {
	CppArray *attributes, *description, *userPassword, *applicationData;
	uint32_t disconnectionRate, nintendoCountryCode, ratingValue, sessionType, violationRate;
	uint16_t maxParticipants, minParticipants;
	uint8_t selectionPriority, openParticipation, geoIp;
	uint8_t isSetAttributes, isSetDescription, isSetApplicationData, isSetDisconnectionRate;
	uint8_t isSetMaxParticipants, isSetMinParticipants, isSetNintendoCountryCode, isSetOpenParticipation;
} UpdateSetting;
typedef struct {
	int32_t bitRateCheckPacketSize, bitRateMeasuringSpan, isSkipBitRateCheck;
	uint32_t matchMakeGameId; int32_t cryptoMode; uint32_t maxSilenceTime, keepAliveSendingInterval;
	int32_t uplinkBitRateLowerLimit, isUsingHostMigration;
	CppArray *token; void *playerName;
} StartupSetting;
typedef struct {
	uint32_t sessionId, gameMode, hostPrincipalId;
	uint16_t maxParticipants, minParticipants, participantNum;
	uint8_t openParticipation;
	CppArray *description, *attributes;
} SessionInfo;

static int startedUp, hostMigration, inSession, sessionExists, leftSession;
static uint32_t sessionId, nextSessionId = 1, gameMode, attributes[ATTRIBUTE_NUM];
static uint16_t maxParticipants, minParticipants;
static uint8_t openParticipation;
static Str description, systemPassword;
static struct { uint64_t station; int type; } events[64];
static int nevents;

static uint64_t local_station(void)
{
	return ((uint64_t)own_pid() << 8) | 1;
}

static void event(int type)
{
	if (nevents < 64) {
		events[nevents].station = local_station();
		events[nevents++].type = type;
	}
}

/* ---- library start-up ---- */

API int InitializePiaCommon(uint32_t asyncId, int memSize) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_COMMON_INITIALIZE); return 1; }
API int FinalizePiaCommon(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_COMMON_FINALIZE); return 1; }
API int InitializePiaInet(uint32_t asyncId, uint32_t mtuSize) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_INET_INITIALIZE); return 1; }
API int FinalizePiaInet(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_INET_FINALIZE); return 1; }
API int Session_Initialize(uint32_t asyncId, void *pParam) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_INITIALIZE); return 1; }
API int Session_Finalize(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_FINALIZE); return 1; }

API int Session_Startup(uint32_t asyncId, uint32_t matchMakeGameId, StartupSetting *pParam)
{
	if (!accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_STARTUP)->r.netErrCode) {
		startedUp = 1;
		hostMigration = pParam->isUsingHostMigration;
	}
	return 1;
}

API int Session_Cleanup(uint32_t asyncId)
{
	accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CLEANUP);
	startedUp = 0;
	return 1;
}

/* ---- the session ---- */

static void create_session(const CreateSetting *p)
{
	int i;
	sessionId = nextSessionId++;
	gameMode = p->gameMode;
	maxParticipants = p->maxParticipants;
	minParticipants = p->minParticipants;
	openParticipation = p->openParticipation;
	for (i = 0; i < ATTRIBUTE_NUM; i++)
		attributes[i] = p->attributes && i < p->attributes->count ? ((uint32_t *)p->attributes->ptr)[i] : 0;
	str_free(&description);
	description = str_copy(p->description);
	str_free(&systemPassword);
	sessionExists = inSession = 1;
	leftSession = 0;
	event(EVENT_JOIN);
}

static int session_matches(const SearchCriteria *c)
{
	return sessionExists && c->gameMode == gameMode && (!c->openedOnly || openParticipation) && (!c->vacantOnly || inSession < maxParticipants);
}

API int Session_CreateSessionAsync(uint32_t asyncId, CreateSetting *pParam)
{
	if (!accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CREATE)->r.netErrCode)
		create_session(pParam);
	return 1;
}

API int Session_BrowseSessionAsync(uint32_t asyncId, SearchCriteria *pParam)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_BROWSE);
	SessionInfo **list, *info;
	uint32_t *a;
	int i, n;
	if (r->r.netErrCode)
		return 1;
	n = session_matches(pParam) ? 1 : 0;
	r->r.pParam1 = rarray(r, n, sizeof(void *), (void **)&list);
	if (n) {
		info = ralloc(r, sizeof(SessionInfo));
		info->sessionId = sessionId;
		info->gameMode = gameMode;
		info->hostPrincipalId = own_pid();
		info->maxParticipants = maxParticipants;
		info->minParticipants = minParticipants;
		info->participantNum = inSession;
		info->openParticipation = openParticipation;
		info->description = rstring(r, description);
		info->attributes = rarray(r, ATTRIBUTE_NUM, 4, (void **)&a);
		for (i = 0; i < ATTRIBUTE_NUM; i++)
			a[i] = attributes[i];
		list[0] = info;
	}
	return 1;
}

/* The bit rate measured for the station joining: one payload a frame at 60 frames a second. */
#define MEASURED_BITRATE (1450 * 8 * 60)

API int Session_JoinSessionAsync(uint32_t asyncId, JoinSetting *pParam)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_JOIN);
	if (r->r.netErrCode)
		return 1;
	if (!sessionExists || pParam->sessionId != sessionId) {
		fail(r, ERROR_BIT);
		return 1;
	}
	if (!inSession) {
		inSession = 1;
		event(EVENT_JOIN);
	}
	r->r.pParam1 = ruint(r, MEASURED_BITRATE);
	return 1;
}

API int Session_JoinRandomSessionAsync(uint32_t asyncId, CreateSetting *pParam, CppArray *pSearchSetting)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOM);
	int i, found = 0;
	if (r->r.netErrCode)
		return 1;
	for (i = 0; i < pSearchSetting->count; i++)
		found |= session_matches(((SearchCriteria **)pSearchSetting->ptr)[i]);
	if (!found)
		create_session(pParam);
	else if (!inSession) {
		inSession = 1;
		event(EVENT_JOIN);
	}
	r->r.pParam1 = ruint(r, MEASURED_BITRATE);
	return 1;
}

API int Session_LeaveSessionAsync(uint32_t asyncId)
{
	if (accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_LEAVE)->r.netErrCode)
		return 1;
	if (inSession) {
		event(EVENT_LEAVE);
		leftSession = 1;
	}
	inSession = sessionExists = 0;
	return 1;
}

API int Session_CancelJoinSessionAsync(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOIN); return 1; }
API int Session_CancelJoinRandomSessionAsync(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOINRANDOM); return 1; }
API int Session_JoinRandomJointSessionAsync(uint32_t asyncId, CreateSetting *pParam, CppArray *pSearchSetting) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOMJOINTSESSION); return 1; }
API int Session_DestroyJointSessionAsync(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_DESTROYJOINTSESSION); return 1; }

static void set_open(uint32_t asyncId, int num, int open)
{
	if (!accept_request(asyncId, num)->r.netErrCode)
		openParticipation = open;
}

API int Session_OpenSessionAsync(uint32_t asyncId) { set_open(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_OPEN, 1); return 1; }
API int Session_CloseSessionAsync(uint32_t asyncId) { set_open(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CLOSE, 0); return 1; }
API int Session_OpenParticipationAsync(uint32_t asyncId) { set_open(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_OPENPARTICIPATION, 1); return 1; }
API int Session_CloseParticipationAsync(uint32_t asyncId) { set_open(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CLOSEPARTICIPATION, 0); return 1; }

API int Session_ModifyAttributeAsync(uint32_t asyncId, uint32_t attributeIndex, uint32_t newValue)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_MODIFYATTRIBUTE);
	if (r->r.netErrCode)
		return 1;
	if (attributeIndex < ATTRIBUTE_NUM)
		attributes[attributeIndex] = newValue;
	else
		fail(r, ERROR_BIT);
	return 1;
}

API int Session_UpdateSessionSettingAsync(uint32_t asyncId, UpdateSetting *p)
{
	if (accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_UPDATESESSIONSETTING)->r.netErrCode)
		return 1;
	if (p->isSetDescription) {
		str_free(&description);
		description = str_copy(p->description);
	}
	if (p->isSetMaxParticipants) maxParticipants = p->maxParticipants;
	if (p->isSetMinParticipants) minParticipants = p->minParticipants;
	if (p->isSetOpenParticipation) openParticipation = p->openParticipation;
	return 1;
}

API int Session_UpdateApplicationDataAsync(uint32_t asyncId, CppArray *data)
{
	accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_UPDATEAPPLICATIONDATA);
	return 1;
}

/* The password is made from the session id and the host's principal id. */
API int Session_GenerateSystemPasswordAsync(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_GENERATE_SYSTEMPASSWORD);
	char text[17];
	int i;
	if (r->r.netErrCode)
		return 1;
	snprintf(text, sizeof(text), "%08X%08X", sessionId * 2654435761u, own_pid() ^ 0x5A5A5A5Au);
	str_free(&systemPassword);
	systemPassword.n = 16;
	systemPassword.s = malloc(32);
	for (i = 0; i < 16; i++)
		systemPassword.s[i] = (uint16_t)text[i];
	r->r.pParam1 = rstring(r, systemPassword);
	return 1;
}

API int Session_GetSessionSystemPassword(uint32_t asyncId)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_GET_SYSTEMPASSWORD);
	if (!r->r.netErrCode)
		r->r.pParam1 = rstring(r, systemPassword);
	return 1;
}

API int Session_ClearSystemPasswordAsync(uint32_t asyncId)
{
	if (!accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_CLEAR_SYSTEMPASSWORD)->r.netErrCode)
		str_free(&systemPassword);
	return 1;
}

API int Session_UpdateSelectionPriority(uint32_t asyncId, uint8_t priority)
{
	accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_UPDATESELECTIONPRIORITY);
	return 1;
}

API int Session_IsUpdatableSelectionPriority(uint32_t asyncId, uint8_t priority)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SESSION_ISUPDATABLESELECTIONPRIORITY);
	r->r.pParam1 = ruint(r, priority <= 100);
	return 1;
}

API void Session_GetLocalStationId(uint64_t *stationId) { *stationId = startedUp ? local_station() : STATION_ID_INVALID; }
API void Session_GetSessionDisconnectReason(int32_t *reason) { *reason = leftSession ? 1 : 0; }
API void Session_GetStatus(int32_t *status) { *status = inSession ? STATUS_CONNECTED_SESSION : STATUS_NOT_CONNECTED; }
API void Session_GetSessionId(uint32_t *id) { *id = inSession ? sessionId : 0; }
API int Session_IsUsingHostMigration(void) { return hostMigration; }
API int Session_IsStartUped(void) { return startedUp; }
API int Session_IsHost(void) { return inSession; }
API int Session_IsJointSessionHost(void) { return 0; }

/* One pending event per call; the station id stays as it was when none is left. */
API void Session_Update(uint64_t *stationId, int32_t *type)
{
	if (nevents == 0)
		return;
	*stationId = events[0].station;
	*type = events[0].type;
	memmove(&events[0], &events[1], sizeof(events[0]) * --nevents);
}

/* ---- clone ---- */
typedef struct { int32_t cloneType; uint32_t cloneId, elementId; int32_t elementType, elementTypeNo; } ElementParam;
typedef struct { int32_t cloneType; uint32_t cloneId; } CloneParam;
typedef struct { ElementParam e; uint8_t value[16]; int size; } Element;

static int cloneInitialized, cloneStarted;
static uint32_t lockedClones[64];
static int nlocked;
static Element received[256];
static int nreceived, current = -1;

static int type_size(int typeNo)
{
	static const int sizes[] = { 1, 1, 2, 2, 4, 4, 8, 8, 4, 8, 16 };
	return typeNo >= 0 && typeNo < 11 ? sizes[typeNo] : 0;
}

API int Clone_Initialize(uint32_t asyncId, void *pParam)
{
	if (!accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_INITIALIZE)->r.netErrCode)
		cloneInitialized = 1;
	return 1;
}

API int Clone_Finalize(uint32_t asyncId)
{
	accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_FINALIZE);
	cloneInitialized = cloneStarted = 0;
	return 1;
}

API int Clone_Start(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_START); cloneStarted = 1; return 1; }
API int Clone_Stop(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_STOP); cloneStarted = 0; return 1; }
API int Clone_RegulateClock(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_REGULATECLOCK); return 1; }
API int Clone_CreateClone(uint32_t asyncId, CppArray *p) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_CREATE); return 1; }
API int Clone_RegisterClone(uint32_t asyncId, CppArray *p) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_REGISTER); return 1; }
API int Clone_UnregisterClone(uint32_t asyncId, CppArray *p) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER); return 1; }
API int Clone_UnregisterAllClone(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER_ALL); return 1; }
API int Clone_DeleteClone(uint32_t asyncId, CppArray *p) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_DELETE); return 1; }
API int Clone_DeleteAllClone(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_DELETEALL); return 1; }
API int Clone_RegisterElement(uint32_t asyncId, CppArray *p) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_REGISTER); return 1; }
API int Clone_UnregisterElement(uint32_t asyncId, CppArray *p) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER); return 1; }
API int Clone_UnregisterAllElement(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER_ALL); return 1; }

static int lock_index(uint32_t cloneId)
{
	int i;
	for (i = 0; i < nlocked; i++)
		if (lockedClones[i] == cloneId)
			return i;
	return -1;
}

static void lock_result(Result *r, uint32_t cloneId)
{
	r->r.pParam1 = ruint(r, cloneId);
	r->r.pParam2 = ruint(r, lock_index(cloneId) >= 0 ? 1 : 0);
}

API int Clone_TryLock(uint32_t asyncId, uint32_t cloneId)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_TRYLOCK);
	if (lock_index(cloneId) < 0 && nlocked < 64)
		lockedClones[nlocked++] = cloneId;
	lock_result(r, cloneId);
	return 1;
}

API int Clone_UnLock(uint32_t asyncId, uint32_t cloneId)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_UNLOCK);
	int i = lock_index(cloneId);
	if (i >= 0)
		lockedClones[i] = lockedClones[--nlocked];
	lock_result(r, cloneId);
	return 1;
}

API int Clone_GetLockStatus(uint32_t asyncId, uint32_t cloneId)
{
	lock_result(accept_request(asyncId, WUPP_ASYNCRESULT_NUM_CLONE_GET_LOCKSTATUS), cloneId);
	return 1;
}

API int Clone_IsInitialized(void) { return cloneInitialized; }
API int Clone_GetState(void) { return cloneStarted ? 2 : cloneInitialized; }
API int Clone_GetProtocolError(void) { return 0; }

/* The value set is received back by the local station at the next poll. */
API int Clone_SetElementValue(ElementParam *pParam, void *pData)
{
	Element *e;
	if (nreceived >= 256 || type_size(pParam->elementTypeNo) == 0)
		return 0;
	e = &received[nreceived++];
	e->e = *pParam;
	e->size = type_size(pParam->elementTypeNo);
	memcpy(e->value, pData, e->size);
	return 1;
}

API int Clone_GetElement(uint32_t *elementId, uint32_t *cloneId, uint32_t *stationIdx, uint32_t *cloneType, uint32_t *elementType, uint32_t *elementTypeNo, int32_t *size)
{
	if (current >= 0) {
		memmove(&received[0], &received[1], sizeof(Element) * --nreceived);
		current = -1;
	}
	if (nreceived == 0)
		return 0;
	current = 0;
	*elementId = received[0].e.elementId;
	*cloneId = received[0].e.cloneId;
	*stationIdx = 0;
	*cloneType = received[0].e.cloneType;
	*elementType = received[0].e.elementType;
	*elementTypeNo = received[0].e.elementTypeNo;
	*size = received[0].size;
	return 1;
}

API int Clone_GetElementValue(void *pData, uint32_t elementType, int32_t size)
{
	if (current < 0)
		return 0;
	memcpy(pData, received[0].value, size < received[0].size ? size : received[0].size);
	return 1;
}

/* ---- sync ---- */
typedef struct { int32_t dataCompressionLevel; CppArray *dataUnitSize; int32_t isUsingChangeDelay; uint32_t maxDelay, timeoutFrame; } SyncSetting;
typedef struct { int32_t stationIndex; uint32_t size; void *buffer; } SyncData;

#define DATA_ID_NUM 16
static int syncInitialized, syncState, arrived;
static uint32_t unitSize[DATA_ID_NUM], usingBitmap, syncDelay;
static uint8_t *sent[DATA_ID_NUM], *got[DATA_ID_NUM];
static uint32_t nsent[DATA_ID_NUM], ngot[DATA_ID_NUM];

API int Sync_Initialize(uint32_t asyncId, SyncSetting *pParam)
{
	int i;
	if (accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SYNC_INITIALIZE)->r.netErrCode)
		return 1;
	for (i = 0; i < DATA_ID_NUM; i++)
		unitSize[i] = pParam->dataUnitSize && i < pParam->dataUnitSize->count ? ((uint32_t *)pParam->dataUnitSize->ptr)[i] : 0;
	syncInitialized = 1;
	return 1;
}

API int Sync_Start(uint32_t asyncId, uint32_t usingDataIdBitmap, uint32_t delay, uint32_t period)
{
	if (accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SYNC_START)->r.netErrCode)
		return 1;
	usingBitmap = usingDataIdBitmap;
	syncDelay = delay;
	syncState = SYNC_SYNCHRONIZED;
	return 1;
}

API int Sync_End(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SYNC_END); syncState = SYNC_NOT_SYNCHRONIZED; return 1; }
API int Sync_EndAlone(uint32_t asyncId) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SYNC_END_ALONE); syncState = SYNC_ENDED_ALONE; return 1; }
API int Sync_SetSendPeriod(uint32_t asyncId, uint32_t period) { accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SYNC_SET_SENDPERIOD); return 1; }

/* A packet's payload shared by the data ids over the frames of the delay. */
API int Sync_CalcMaxSyncDataSizeSentInOnePacket(uint32_t asyncId, uint32_t delay, uint32_t dataIdNum)
{
	Result *r = accept_request(asyncId, WUPP_ASYNCRESULT_NUM_SYNC_CALC_PACKET);
	uint32_t units = (dataIdNum ? dataIdNum : 1) * (delay ? delay : 1);
	r->r.pParam1 = ruint(r, (1430u - 16u) / units);
	return 1;
}

API int Sync_IsInitialized(void) { return syncInitialized; }
API int Sync_DataIsArrived(void) { return arrived; }
API int Sync_GetSyncState(void) { return syncState; }
API uint32_t Sync_GetDelay(void) { return syncDelay; }
API void Sync_RequestToChangeDelay(uint32_t delay) { syncDelay = delay; }

API int Sync_SetData(uint32_t dataId, void *pBuffer)
{
	if (dataId >= DATA_ID_NUM || !(usingBitmap & (1u << dataId)) || syncState != SYNC_SYNCHRONIZED)
		return 0;
	free(sent[dataId]);
	nsent[dataId] = unitSize[dataId];
	sent[dataId] = malloc(nsent[dataId] + 1);
	if (pBuffer)
		memcpy(sent[dataId], pBuffer, nsent[dataId]);
	return 1;
}

API int Sync_GetData(uint32_t dataId, SyncData *pParam)
{
	if (dataId >= DATA_ID_NUM || pParam->stationIndex != 0 || !got[dataId])
		return 0;
	if (pParam->size > ngot[dataId])
		pParam->size = ngot[dataId];
	memcpy(pParam->buffer, got[dataId], pParam->size);
	return 1;
}

/* ---- transport: not started by any caller here ---- */

API int Transport_IsInitialized(void) { return 0; }
API int Transport_GetStationCount(void) { return inSession || syncState == SYNC_SYNCHRONIZED ? 1 : 0; }
API int Transport_ReceiveData(void **data) { *data = NULL; return 0; }
API void Transport_EraseData(void) { }
API int Transport_GetReliableBroadcastInfo(CppArray *info) { info->count = 0; info->ptr = NULL; return 1; }

/* Called by each poll: the sync data set since the last poll arrives. */
void pia_poll(void)
{
	int i;
	arrived = 0;
	for (i = 0; i < DATA_ID_NUM; i++)
		if (sent[i]) {
			free(got[i]);
			got[i] = sent[i];
			ngot[i] = nsent[i];
			sent[i] = NULL;
			arrived = 1;
		}
}
