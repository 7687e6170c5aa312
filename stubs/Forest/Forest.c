/* Stand-in for Forest.dll, the game's network library, and for the game's server behind it.
 * It plays one table for one player: a betting phase (game state 1), then a round phase (2), again
 * and again from Start on. Settings from the environment at Start: FOREST_BET_SECONDS (30),
 * FOREST_ROUND_SECONDS (30), FOREST_GOLD (10000), FOREST_MODE (every round's mode; unset: drawn),
 * FOREST_AWARD (every round's award; unset: drawn, mostly 0), FOREST_ROUNDS (NeedClose after that
 * many rounds; unset: never). Each call that changes its state prints a line. bool is int; strings
 * are UTF-16LE in the caller's buffer. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

enum { Normal, Dasanyuan, Dasixi, Light, Gun, DoubleGun, AddDasanyuan, AddDasixi };
static const int awards[6] = { 500, 1000, 2000, 5000, 10000, 20000 }; /* as ZYDefines.nAwards */

static int started, uid, gold, autoBet, rounds, closeAfter, betSeconds, roundSeconds, fixedMode, fixedAward, totalBet;
static int phase;          /* 1 betting, 2 round */
static double phaseStart;
static int ring[24], rate[3][4], bet[3][4], lastBet[3][4];
static int base, award, mode, bonus, lights[8], animals[8], wheelPos[8];
static int history[10][6]; /* mode, bonus, light1, animal1, light2, animal2; newest first */
static char rollTexts[16][64];
static int rollCount;

static void say(const char *format, ...)
{
	va_list args;
	va_start(args, format);
	printf("Forest: ");
	vprintf(format, args);
	printf("\n");
	fflush(stdout);
	va_end(args);
}

static double now(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec + t.tv_nsec / 1e9;
}

static int setting(const char *name, int value)
{
	const char *s = getenv(name);
	return s && *s ? atoi(s) : value;
}

static void writeText(const char *s, unsigned char *buf, int size)
{
	int i;
	memset(buf, 0, size);
	for (i = 0; s[i] && 2 * i + 3 < size; i++)
		buf[2 * i] = (unsigned char)s[i];
}

static int placeBet(int l, int a, int chip)
{
	if (phase != 1 || l < 1 || l > 3 || a < 1 || a > 4 || chip <= 0 || chip > gold)
		return 0;
	bet[l - 1][a - 1] += chip;
	gold -= chip;
	totalBet += chip;
	return 1;
}

static void repeatLastBets(void)
{
	int l, a, sum = 0;
	for (l = 0; l < 3; l++)
		for (a = 0; a < 4; a++)
			sum += lastBet[l][a];
	if (sum == 0 || sum > gold)
		return;
	for (l = 0; l < 3; l++)
		for (a = 0; a < 4; a++)
			placeBet(l + 1, a + 1, lastBet[l][a]);
	say("bets repeated, %d in all, gold %d", sum, gold);
}

static void beginBetting(void)
{
	int i, l, a;
	char ringText[25] = { 0 };
	for (i = 0; i < 24; i++)
		ring[i] = i % 3 + 1;
	for (i = 23; i > 0; i--) {
		int j = rand() % (i + 1), t = ring[i];
		ring[i] = ring[j];
		ring[j] = t;
	}
	for (i = 0; i < 24; i++)
		ringText[i] = (char)('0' + ring[i]);
	for (l = 0; l < 3; l++)
		for (a = 0; a < 4; a++) {
			static const int rates[4] = { 45, 23, 12, 6 };
			rate[l][a] = rates[a] - l + rand() % 4;
			lastBet[l][a] = bet[l][a];
			bet[l][a] = 0;
		}
	say("betting phase, %d seconds; ring %s", betSeconds, ringText);
	for (l = 0; l < 3; l++)
		say("rates of light %d: %d %d %d %d", l + 1, rate[l][0], rate[l][1], rate[l][2], rate[l][3]);
	if (autoBet)
		repeatLastBets();
}

static int drawResult(void)
{
	int i, n, m = fixedMode >= 0 ? fixedMode : rand() % 3 ? Normal : rand() % 8;
	bonus = m == DoubleGun || m == AddDasanyuan || m == AddDasixi ? 2 : m == Light ? 2 + rand() % 3 : 1;
	memset(lights, 0, sizeof lights);
	memset(animals, 0, sizeof animals);
	memset(wheelPos, 0, sizeof wheelPos);
	for (i = 0; i < bonus; i++) {
		lights[i] = rand() % 3 + 1;
		animals[i] = rand() % 4 + 1;
		for (n = rand() % 24; ring[n] != lights[i]; n = (n + 1) % 24)
			;
		wheelPos[i] = n;
	}
	award = fixedAward >= 0 ? fixedAward : rand() % 10 ? 0 : awards[rand() % 6];
	memmove(history[1], history[0], sizeof history - sizeof history[0]);
	history[0][0] = m;
	history[0][1] = bonus;
	history[0][2] = lights[0];
	history[0][3] = animals[0];
	history[0][4] = lights[1];
	history[0][5] = animals[1];
	return m;
}

static void beginRound(void)
{
	int i, l, a;
	mode = drawResult();
	base = 0;
	for (i = 0; i < bonus; i++)
		for (l = 0; l < 3; l++)
			for (a = 0; a < 4; a++)
				if ((l + 1 == lights[i] || mode == Dasanyuan || mode == AddDasanyuan) &&
				    (a + 1 == animals[i] || mode == Dasixi || mode == AddDasixi))
					base += bet[l][a] * rate[l][a];
	say("round phase: mode %d, %d results, award %d", mode, bonus, award);
	for (i = 0; i < bonus; i++)
		say("result: light %d animal %d at wheel slot %d", lights[i], animals[i], wheelPos[i]);
	say("base win %d", base);
}

static void endRound(void)
{
	gold += base + award;
	rounds++;
	if (rollCount < 16)
		snprintf(rollTexts[rollCount++], 64, "Round %d: light %d, animal %d, player%d won %d", rounds, lights[0], animals[0], uid, base + award);
	say("round %d over, gold %d", rounds, gold);
}

/* Moves the table on to where the clock says it is. */
static void tick(void)
{
	for (;;) {
		double length = phase == 1 ? betSeconds : roundSeconds;
		if (now() - phaseStart < length)
			return;
		phaseStart += length;
		if (phase == 1) {
			beginRound();
			phase = 2;
		} else {
			endRound();
			phase = 1;
			beginBetting();
		}
	}
}

int Start(const char *ip, int port, int iUid, int key, int channel, int table)
{
	int i, m;
	srand((unsigned)time(NULL) ^ (unsigned)getpid());
	uid = iUid;
	gold = setting("FOREST_GOLD", 10000);
	betSeconds = setting("FOREST_BET_SECONDS", 30);
	roundSeconds = setting("FOREST_ROUND_SECONDS", 30);
	fixedMode = setting("FOREST_MODE", -1);
	fixedAward = setting("FOREST_AWARD", -1);
	closeAfter = setting("FOREST_ROUNDS", 0);
	for (i = 0; i < 24; i++)
		ring[i] = i % 3 + 1;
	for (i = 0; i < 5; i++) { /* rounds that the table played before this player came */
		m = drawResult(); /* before the light and animal that it draws are read */
		say("earlier round: mode %d, light %d, animal %d", m, lights[0], animals[0]);
	}
	started = 1;
	say("login uid %d port %d channel %d", uid, port, channel);
	phase = 1;
	phaseStart = now();
	beginBetting();
	return 1;
}

void Stop(void) { started = 0; say("stop"); }
void IAmAlive(void) { say("alive"); }
int IsLogin(void) { return started; }
int NeedClose(void) { return closeAfter > 0 && rounds >= closeAfter; }
int GetGold(void) { tick(); return gold; }
int GetLevel(void) { return 1 + totalBet / 10000; }
int GetGameState(void) { tick(); return phase; }
void OpenBag(void) { say("open bag"); }
void OpenMoney(void) { say("open money"); }
void OpenItem(void) { say("open item"); }
void OpenQQ(void) { say("open qq"); }
int GetAutoBet(void) { return autoBet; }
void SetAutoBet(int b) { autoBet = b; say("auto bet %d", b); }

int GetNick(unsigned char *buf, int size)
{
	char s[32];
	snprintf(s, sizeof s, "player%d", uid);
	writeText(s, buf, size);
	return 1;
}

void GetBeginRound(int *ringLights, int *r, int *g, int *y, int *seconds)
{
	double left;
	tick();
	memcpy(ringLights, ring, sizeof ring);
	memcpy(r, rate[0], sizeof rate[0]);
	memcpy(g, rate[1], sizeof rate[1]);
	memcpy(y, rate[2], sizeof rate[2]);
	left = phase == 1 ? betSeconds - (now() - phaseStart) : 0;
	*seconds = (int)left + (left > (int)left);
}

void GetEndRound(int *baseWin, int *itemWin, int *awardWin, int *roundMode, int *roundBonus, int *l, int *a, int *pos)
{
	*baseWin = base;
	*itemWin = 0; /* no item is used at this table */
	*awardWin = award;
	*roundMode = mode;
	*roundBonus = bonus;
	memcpy(l, lights, sizeof lights);
	memcpy(a, animals, sizeof animals);
	memcpy(pos, wheelPos, sizeof wheelPos);
}

void GetBetAndTotal(int *r, int *g, int *y, int *tr, int *tg, int *ty)
{
	memcpy(r, bet[0], sizeof bet[0]);
	memcpy(g, bet[1], sizeof bet[1]);
	memcpy(y, bet[2], sizeof bet[2]);
	memcpy(tr, bet[0], sizeof bet[0]); /* the only player at the table */
	memcpy(tg, bet[1], sizeof bet[1]);
	memcpy(ty, bet[2], sizeof bet[2]);
}

void BetAnimal(int l, int a, int chip)
{
	tick();
	if (placeBet(l, a, chip))
		say("bet light %d animal %d chip %d", l, a, chip);
}

void BetCancel(int l, int a)
{
	int i, j, back = 0;
	tick();
	if (phase != 1)
		return;
	for (i = 0; i < 3; i++)
		for (j = 0; j < 4; j++)
			if ((l == 0 && a == 0) || (l == i + 1 && a == j + 1)) {
				back += bet[i][j];
				bet[i][j] = 0;
			}
	gold += back;
	totalBet -= back;
	say("bets cancelled, %d back, gold %d", back, gold);
}

void BetContine(void)
{
	tick();
	if (phase == 1)
		repeatLastBets();
}

int GetRollText(int *type, unsigned char *buf, int size)
{
	if (rollCount == 0)
		return 0;
	*type = 0;
	writeText(rollTexts[0], buf, size);
	memmove(rollTexts[0], rollTexts[1], sizeof rollTexts - sizeof rollTexts[0]);
	rollCount--;
	return 1;
}

void GetHistory(int i, int *m, int *b, int *l1, int *a1, int *l2, int *a2)
{
	*m = history[i][0];
	*b = history[i][1];
	*l1 = history[i][2];
	*a1 = history[i][3];
	*l2 = history[i][4];
	*a2 = history[i][5];
}
