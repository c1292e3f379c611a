/*
 * Keeps the game's run statistics and achievement state in static fields, and turns gameplay
 * events into achievement unlocks. initialize reads achievement names, thresholds and rank tiers
 * from an XML settings object on its first call only. On every call it reloads the earned flags
 * from Storage and recomputes the player's rank. LoadStats starts a run by zeroing per-run and
 * per-day counters and reloading lifetime counters; saveStats clamps those lifetime counters and
 * writes them back. Gameplay code calls the check and add methods as events happen, and most
 * compare a counter with an ACHIV_nn_VALUE threshold and call playerGetAchievement, which marks,
 * stores and announces the unlock. Every field is static, so all callers share one set of
 * counters, and the expected order is initialize, LoadStats, events, saveStats.
 */
using UnityEngine;

public class Stats
{
    /// <summary>
    /// Ceiling that saveStats applies to each lifetime counter before writing it, so no stored stat
    /// value is larger than 32000; the clamp also overwrites the in-memory value, not just the
    /// stored one.
    /// </summary>
    private const int MAX_STORAGE_NUMBER = 32000;

    // stats variables
    public static int miceCounter;
    /// <summary>
    /// Holes dug during the current run only; LoadStats zeroes it and saveStats never writes it.
    /// addDigHole raises it, and checkDaysSurvived compares it with appearHoleCounter for
    /// achievements 38 to 40.
    /// </summary>
    public static int digHoleCounter; 
    /// <summary>
    /// Holes that appeared during the current run, raised by addAppearDigHole; a run-scoped partner
    /// of digHoleCounter, zeroed by LoadStats and never saved.
    /// </summary>
    public static int appearHoleCounter; 
    /// <summary>
    /// Days survived in the current run. LoadStats sets it to 0, or to one below the checkpoint day
    /// when a checkpoint is used; checkDaysSurvived raises it once per day, and saveStats compares
    /// it with the checkpoint day.
    /// </summary>
    public static int daysCounter;
    /// <summary>
    /// Lifetime count of snakes eaten, loaded by LoadStats, raised by checkEatSnake and clamped and
    /// written by saveStats; drives achievements 2, 8, 14 and part of 19.
    /// </summary>
    public static int snakeCounter; 
    /// <summary>
    /// Lifetime cobra count, loaded and saved like snakeCounter but raised by checkEatCobra, which
    /// does not touch the per-day snake counter.
    /// </summary>
    public static int cobraCounter; 
    /// <summary>
    /// Lifetime scorpion count, raised by checkEatScorpions and persisted by LoadStats and
    /// saveStats.
    /// </summary>
    public static int scorpionsCounter; 
    /// <summary>
    /// Lifetime count raised by checkSmackJackal and persisted by LoadStats and saveStats; drives
    /// achievements 6, 12 and 18.
    /// </summary>
    public static int smakJackalCounter; 
    /// <summary>
    /// Lifetime count raised by checkCatchEagle and persisted; drives achievements 5, 11 and 17.
    /// </summary>
    public static int catchEagleCounter; 
    /// <summary>
    /// Lifetime larva count raised by checkEatLarvas and persisted; drives achievements 44 to 46.
    /// </summary>
    public static int larvasCounter; 
    public static int fallSleepCounter; 
    /// <summary>
    /// Animals eaten in the current run, raised once by CheckEatAnimal for each mouse, scorpion,
    /// snake, cobra or larva event; LoadStats zeroes it and it is never saved.
    /// </summary>
    public static int animalsEaten;
    /// <summary>
    /// Lifetime count raised by checkGetOutThorn (achievements 50 to 52); its counterpart below is
    /// raised by checkDontGetOutThorn (achievements 53 to 55).
    /// </summary>
    public static int getOutThornCounter; 
    public static int notGetOutThornCounter; 
    /// <summary>
    /// The five DayCounter fields count events within the current day only; checkDaysSurvived reads
    /// them for its achievement tests and then zeroes them, and LoadStats zeroes them at run start.
    /// </summary>
    public static int snakeDayCounter;
    public static int sleepDayCounter;
    public static int digHoleDayCounter;
    public static int appearHoleDayCounter;
    public static int larvaDayCounter;
    /// <summary>
    /// Lifetime number of plays, raised by doAnimalsRun, persisted by LoadStats and saveStats, and
    /// checked against achievement 56.
    /// </summary>
    public static int times_played;
    /// <summary>
    /// Number of mice needed on a section-4 day to earn the timed bonus. checkEatMice compares the
    /// day's counter against it, and LoadStats and checkDaysSurvived both reset it to 0.
    /// </summary>
    public static int miceDaySection4Total;
    /// <summary>
    /// Mice eaten so far today while the current day is in section 4; shown in the GUI by
    /// checkEatMice and zeroed at the end of each day.
    /// </summary>
    public static int miceDaySection4Counter;
    /// <summary>
    /// Lifetime number of section-4 mouse bonuses earned; persisted, and checked against
    /// achievements 59 and 60.
    /// </summary>
    public static int totalBonusMice;
    /// <summary>
    /// Lifetime number of completed bonus streaks, each streak being ACHIV_61_VALUE consecutive
    /// bonus days; persisted and checked against achievement 61.
    /// </summary>
    public static int totalConsecutiveBonusMice;
    /// <summary>
    /// Day number on which the last section-4 bonus was earned in this run; checkEatMice uses it to
    /// tell whether today's bonus extends a streak.
    /// </summary>
    public static int lastBonusMiceDay;
    /// <summary>
    /// Length of the current streak of bonus days; it restarts at 1 on a gap and at 0 after a
    /// streak is completed.
    /// </summary>
    public static int consecutiveBonusMice;
    /// <summary>
    /// Mice eaten in the current run only, unlike the lifetime miceCounter; achievements 20 to 22
    /// require it to still be 0 on their day.
    /// </summary>
    public static int onlyGameMice;
    /// <summary>
    /// Product of score and days from the last checkTotalScore call.
    /// </summary>
    public static int totalScore;
    /// <summary>
    /// Letter and display name of the player's current rank, both taken from m_ranks by checkRank;
    /// empty until the first checkRank call.
    /// </summary>
    public static string rankLetter = string.Empty;
    public static string rankName = string.Empty;

    // achievements
    public static bool[] gotAchievement;
    /// <summary>
    /// Tier of each achievement, indexed by achievement id 1..61 with slot 0 unused. checkRank
    /// counts tiers 0, 1 and 2 among earned achievements.
    /// </summary>
    public static int[] achievements_ranks;
    /// <summary>
    /// Each line pairs the display name, filled by LoadBadWordsFilter, with the numeric threshold,
    /// filled by LoadAchievementRanks, for one achievement. The number nn matches the
    /// gotAchievement slot and the playerGetAchievement case for that achievement.
    /// </summary>
    public static string ACHIV_01_NAME; public static int ACHIV_01_VALUE;
    public static string ACHIV_02_NAME; public static int ACHIV_02_VALUE;
    public static string ACHIV_03_NAME; public static int ACHIV_03_VALUE;
    public static string ACHIV_04_NAME; public static int ACHIV_04_VALUE;
    public static string ACHIV_05_NAME; public static int ACHIV_05_VALUE;
    public static string ACHIV_06_NAME; public static int ACHIV_06_VALUE;
    public static string ACHIV_07_NAME; public static int ACHIV_07_VALUE;
    public static string ACHIV_08_NAME; public static int ACHIV_08_VALUE;
    public static string ACHIV_09_NAME; public static int ACHIV_09_VALUE;
    public static string ACHIV_10_NAME; public static int ACHIV_10_VALUE;
    public static string ACHIV_11_NAME; public static int ACHIV_11_VALUE;
    public static string ACHIV_12_NAME; public static int ACHIV_12_VALUE;
    public static string ACHIV_13_NAME; public static int ACHIV_13_VALUE;
    public static string ACHIV_14_NAME; public static int ACHIV_14_VALUE;
    public static string ACHIV_15_NAME; public static int ACHIV_15_VALUE;
    public static string ACHIV_16_NAME; public static int ACHIV_16_VALUE;
    public static string ACHIV_17_NAME; public static int ACHIV_17_VALUE;
    public static string ACHIV_18_NAME; public static int ACHIV_18_VALUE;
    public static string ACHIV_19_NAME; public static int ACHIV_19_VALUE;
    public static string ACHIV_20_NAME; public static int ACHIV_20_VALUE;
    public static string ACHIV_21_NAME; public static int ACHIV_21_VALUE;
    public static string ACHIV_22_NAME; public static int ACHIV_22_VALUE;
    public static string ACHIV_23_NAME; public static int ACHIV_23_VALUE;
    public static string ACHIV_24_NAME; public static int ACHIV_24_VALUE;
    public static string ACHIV_25_NAME; public static int ACHIV_25_VALUE;
    public static string ACHIV_26_NAME; public static int ACHIV_26_VALUE;
    public static string ACHIV_27_NAME; public static int ACHIV_27_VALUE;
    public static string ACHIV_28_NAME; public static int ACHIV_28_VALUE;
    public static string ACHIV_29_NAME; public static int ACHIV_29_VALUE;
    public static string ACHIV_30_NAME; public static int ACHIV_30_VALUE;
    public static string ACHIV_31_NAME; public static int ACHIV_31_VALUE;
    public static string ACHIV_32_NAME; public static int ACHIV_32_VALUE;
    public static string ACHIV_33_NAME; public static int ACHIV_33_VALUE;
    public static string ACHIV_34_NAME; public static int ACHIV_34_VALUE;
    public static string ACHIV_35_NAME; public static int ACHIV_35_VALUE;
    public static string ACHIV_36_NAME; public static int ACHIV_36_VALUE;
    public static string ACHIV_37_NAME; public static int ACHIV_37_VALUE;
    public static string ACHIV_38_NAME; public static int ACHIV_38_VALUE;
    public static string ACHIV_39_NAME; public static int ACHIV_39_VALUE;
    public static string ACHIV_40_NAME; public static int ACHIV_40_VALUE;
    public static string ACHIV_41_NAME; public static int ACHIV_41_VALUE;
    public static string ACHIV_42_NAME; public static int ACHIV_42_VALUE;
    public static string ACHIV_43_NAME; public static int ACHIV_43_VALUE;
    public static string ACHIV_44_NAME; public static int ACHIV_44_VALUE;
    public static string ACHIV_45_NAME; public static int ACHIV_45_VALUE;
    public static string ACHIV_46_NAME; public static int ACHIV_46_VALUE;
    public static string ACHIV_47_NAME; public static int ACHIV_47_VALUE;
    public static string ACHIV_48_NAME; public static int ACHIV_48_VALUE;
    public static string ACHIV_49_NAME; public static int ACHIV_49_VALUE;
    public static string ACHIV_50_NAME; public static int ACHIV_50_VALUE;
    public static string ACHIV_51_NAME; public static int ACHIV_51_VALUE;
    public static string ACHIV_52_NAME; public static int ACHIV_52_VALUE;
    public static string ACHIV_53_NAME; public static int ACHIV_53_VALUE;
    public static string ACHIV_54_NAME; public static int ACHIV_54_VALUE;
    public static string ACHIV_55_NAME; public static int ACHIV_55_VALUE;
    public static string ACHIV_56_NAME; public static int ACHIV_56_VALUE;
    public static string ACHIV_57_NAME; public static int ACHIV_57_VALUE;
    public static string ACHIV_58_NAME; public static int ACHIV_58_VALUE;
    public static string ACHIV_59_NAME; public static int ACHIV_59_VALUE;
    public static string ACHIV_60_NAME; public static int ACHIV_60_VALUE;
    public static string ACHIV_61_NAME; public static int ACHIV_61_VALUE;
    public static string ACHIV_62_NAME; public static int ACHIV_62_VALUE;
    public static string ACHIV_63_NAME; public static int ACHIV_63_VALUE;
    public static string ACHIV_64_NAME; public static int ACHIV_64_VALUE;
    public static string ACHIV_65_NAME; public static int ACHIV_65_VALUE;
    public static string ACHIV_66_NAME; public static int ACHIV_66_VALUE;
    public static string ACHIV_67_NAME; public static int ACHIV_67_VALUE;
    public static string ACHIV_68_NAME; public static int ACHIV_68_VALUE;
    public static string ACHIV_69_NAME; public static int ACHIV_69_VALUE;
    /// <summary>
    /// Ten [letter, name] pairs, ordered from the lowest rank J at index 0 up to A at index 9;
    /// checkRank only ever reads from this table.
    /// </summary>
    private static string[][] m_ranks;
    /// <summary>
    /// Guards the one-time settings parsing in initialize; it is never reset, so settings are read
    /// at most once per process.
    /// </summary>
    private static bool m_initialized = false;

    // initialize
    public static void initialize(Obnotia.Data.XmlData settings)
    {
        // Only the first call parses settings. Later calls skip straight to reloading achievement
        // flags and the rank, so a change to Game.uncensored after that first call does not change
        // the names already loaded.
        if (!m_initialized)
        {
            // The names, thresholds and tier table must be loaded, and m_ranks filled, before
            // checkRank runs at the end of initialize, because checkRank indexes both
            // achievements_ranks and m_ranks.
            LoadBadWordsFilter(settings);
            LoadAchievementRanks(settings);

            // rank names
            bool uncensored = Game.uncensored;
            bool wordTmp;
            // Builds the settings keys for the ten rank names, one per slot of m_ranks.
            string[] shortString = new string[10];
            for (int i = 0; i < shortString.Length; i++)
            {
                // The key for slot i is "s" followed by i + 1, so i = 0 gives "s1" and i = 9 gives
                // "s10".
                shortString[i] = "s" + (i + 1);
                // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding
                // whitespace allowed) and throws FormatException on anything else, so every
                // "badwordsN" entry in "ranks" must hold one of those.
                wordTmp = bool.Parse(settings.getDataString("ranks", "badwords" + (i + 1), true));
                // When censoring is active and the flag is true, the key gets a "c" suffix, so
                // "s3" becomes "s3c" and the censored entry is read instead. Unlike the
                // achievement keys, there is no underscore before the suffix.
                if (!uncensored && wordTmp)
                    shortString[i] = shortString[i] + "c";
            }

            // Jagged array of ten two-element rows; row k holds the letter and the name read with
            // shortString[k].
            m_ranks = new string[10][];
            // Letters run backwards as the index rises, J at 0 to A at 9, which is the same order
            // in which checkRank's thresholds overwrite each other.
            m_ranks[0] = new string[] { "J", settings.getDataString("ranks", shortString[0], false) };
		    m_ranks[1] = new string[] { "I", settings.getDataString("ranks", shortString[1], false) };
		    m_ranks[2] = new string[] { "H", settings.getDataString("ranks", shortString[2], false) };
		    m_ranks[3] = new string[] { "G", settings.getDataString("ranks", shortString[3], false) };
		    m_ranks[4] = new string[] { "F", settings.getDataString("ranks", shortString[4], false) };
		    m_ranks[5] = new string[] { "E", settings.getDataString("ranks", shortString[5], false) };
		    m_ranks[6] = new string[] { "D", settings.getDataString("ranks", shortString[6], false) };
		    m_ranks[7] = new string[] { "C", settings.getDataString("ranks", shortString[7], false) };
		    m_ranks[8] = new string[] { "B", settings.getDataString("ranks", shortString[8], false) };
		    m_ranks[9] = new string[] { "A", settings.getDataString("ranks", shortString[9], false) };

            // Set only after every table above is filled, so an exception during parsing leaves
            // the flag false and the next call tries again.
            m_initialized = true;
	    }

        // load achievements states
	    gotAchievement = new bool[Storage.NUM_ACHIEVEMENT + 1];
        // The array is one slot longer than NUM_ACHIEVEMENT so achievement ids map straight to
        // indices 1..NUM_ACHIEVEMENT, with slot 0 always false. It is rebuilt on every call, so
        // any in-memory flags are replaced by what Storage holds.
        for (int i = 1; i <= Storage.NUM_ACHIEVEMENT; ++i)
        {
            // Only a stored value of exactly 1 counts as earned; a missing key yields the default
            // 0 and so reads as not earned.
            gotAchievement[i] = Storage.loadInt("achv_" + i, 0) == 1;
        }
        // Recomputes rankLetter and rankName from the stored flags that were just read, so the
        // rank is current after every initialize call.
        checkRank();
    }

    /// <summary>
    /// Starts a run: run and day counters go to zero, and lifetime counters are reloaded from
    /// Storage with 0 as the default. This overwrites any in-memory increments that saveStats has
    /// not yet written.
    /// </summary>
    public static void LoadStats()
    {
        // reset
        daysCounter = 0;
        // Run-only values are reset here and never loaded, so the whole-run achievement conditions
        // in checkDaysSurvived start clean for each run.
        onlyGameMice = 0;

        digHoleCounter = 0;
        appearHoleCounter = 0;
        fallSleepCounter = 0;
        animalsEaten = 0;

        // Day counters are also cleared here, not just in checkDaysSurvived, so an unfinished day
        // from a previous run does not leak into the first day of this one.
        snakeDayCounter = 0;
        sleepDayCounter = 0;
        digHoleDayCounter = 0;
        appearHoleDayCounter = 0;
        larvaDayCounter = 0;
        miceDaySection4Total = 0;
        miceDaySection4Counter = 0;
        // Zeroing both streak fields stops a streak from carrying across runs. With
        // lastBonusMiceDay at 0, a bonus on day 1 counts as continuing a streak.
        lastBonusMiceDay = 0;
        consecutiveBonusMice = 0;

        // load
        miceCounter = Storage.loadInt(Storage.ID_STAT_MICE_COUNTER, 0);
        // Each lifetime counter is loaded under the same Storage id that saveStats writes it to;
        // the two lists must stay in step or values will be lost or mixed up.
        scorpionsCounter = Storage.loadInt(Storage.ID_STAT_SCORPION_COUNTER, 0);
        snakeCounter = Storage.loadInt(Storage.ID_STAT_SNAKE_COUNTER, 0);
        cobraCounter = Storage.loadInt(Storage.ID_STAT_COBRA_COUNTER, 0);
        smakJackalCounter = Storage.loadInt(Storage.ID_STAT_SMACK_JACKAL_COUNTER, 0);
        catchEagleCounter = Storage.loadInt(Storage.ID_STAT_CATCH_EAGLE_COUNTER, 0);
        larvasCounter = Storage.loadInt(Storage.ID_STAT_LARVAS_COUNTER, 0);
        getOutThornCounter = Storage.loadInt(Storage.ID_STAT_GET_OUT_THORN_COUNTER, 0);
        notGetOutThornCounter = Storage.loadInt(Storage.ID_STAT_NOT_GET_OUT_THORN_COUNTER, 0);
        // times_played is loaded with the other lifetime stats; doAnimalsRun raises it and
        // saveStats persists it.
        times_played = Storage.loadInt(Storage.ID_STAT_TIMES_PLAYED, 0);
        totalConsecutiveBonusMice = Storage.loadInt(Storage.ID_STAT_TOTAL_CONSECUTIVE_BONUS_MICE, 0);
        totalBonusMice = Storage.loadInt(Storage.ID_STAT_TOTAL_BONUS_MICE, 0);

        // set starting point
        if (Game.useCheckPoint)
        {
            // With a checkpoint, the run starts one day before the checkpoint day, so the next
            // checkDaysSurvived call brings daysCounter up to that day. A checkpoint on day 10
            // gives 9 here, then 10 when the first day ends.
            daysCounter = Game.instance.world.getDayCheckPoint() - 1;
        }
    }

    /// <summary>
    /// Persists the lifetime counters and records the checkpoint. Every counter is clamped to
    /// MAX_STORAGE_NUMBER before it is written, so both memory and Storage hold at most 32000
    /// afterwards.
    /// </summary>
    public static void saveStats()
    {
        // check for CHECK_POINT
        if (Stats.daysCounter >= Game.instance.world.getDayCheckPoint())
        {
            // The stored flag is only ever set to 1 here, never cleared. Once daysCounter reaches
            // the checkpoint day (for example 12 >= 10), the flag is saved and Game.haveCheckPoint
            // becomes true in memory as well.
            Storage.saveInt(Storage.ID_CHECK_POINT_REACHED, 1);
            Game.haveCheckPoint = true;
        }

		// check for storage numbers!
		if (miceCounter > MAX_STORAGE_NUMBER)
		{
			// The clamp rewrites the field itself, so a counter at 32005 becomes 32000 in memory
			// as well as in Storage. Only values above the limit are touched; lower values pass
			// through unchanged.
			miceCounter = MAX_STORAGE_NUMBER;
		}
		if (scorpionsCounter > MAX_STORAGE_NUMBER)
		{
			scorpionsCounter = MAX_STORAGE_NUMBER;
		}
		if (snakeCounter > MAX_STORAGE_NUMBER)
		{
			snakeCounter = MAX_STORAGE_NUMBER;
		}
		if (cobraCounter > MAX_STORAGE_NUMBER)
		{
			cobraCounter = MAX_STORAGE_NUMBER;
		}
		if (smakJackalCounter > MAX_STORAGE_NUMBER)
		{
			smakJackalCounter = MAX_STORAGE_NUMBER;
		}
		if (catchEagleCounter > MAX_STORAGE_NUMBER)
		{
			catchEagleCounter = MAX_STORAGE_NUMBER;
		}
		if (larvasCounter > MAX_STORAGE_NUMBER)
		{
			larvasCounter = MAX_STORAGE_NUMBER;
		}
		if (getOutThornCounter > MAX_STORAGE_NUMBER)
		{
			getOutThornCounter = MAX_STORAGE_NUMBER;
		}
		if (notGetOutThornCounter > MAX_STORAGE_NUMBER)
		{
			notGetOutThornCounter = MAX_STORAGE_NUMBER;
		}
		if (times_played > MAX_STORAGE_NUMBER)
		{
			times_played = MAX_STORAGE_NUMBER;
		}
		if (totalConsecutiveBonusMice > MAX_STORAGE_NUMBER)
		{
			totalConsecutiveBonusMice = MAX_STORAGE_NUMBER;
		}
		if (totalBonusMice > MAX_STORAGE_NUMBER)
		{
			totalBonusMice = MAX_STORAGE_NUMBER;
		}

		// save
		Storage.saveInt(Storage.ID_STAT_MICE_COUNTER, miceCounter);
		// The write order has no effect on the result; each value goes to its own id. Counters
		// that are not clamped above, such as the run-only fields, are not saved at all.
		Storage.saveInt(Storage.ID_STAT_SCORPION_COUNTER, scorpionsCounter);
		Storage.saveInt(Storage.ID_STAT_SNAKE_COUNTER, snakeCounter);
		Storage.saveInt(Storage.ID_STAT_COBRA_COUNTER, cobraCounter);
		Storage.saveInt(Storage.ID_STAT_SMACK_JACKAL_COUNTER, smakJackalCounter);
		Storage.saveInt(Storage.ID_STAT_CATCH_EAGLE_COUNTER, catchEagleCounter);
		Storage.saveInt(Storage.ID_STAT_LARVAS_COUNTER, larvasCounter);
		Storage.saveInt(Storage.ID_STAT_GET_OUT_THORN_COUNTER, getOutThornCounter);
		Storage.saveInt(Storage.ID_STAT_NOT_GET_OUT_THORN_COUNTER, notGetOutThornCounter);
		// The play count is written with the other lifetime stats, after being clamped above.
		Storage.saveInt(Storage.ID_STAT_TIMES_PLAYED, times_played);
		Storage.saveInt(Storage.ID_STAT_TOTAL_CONSECUTIVE_BONUS_MICE, totalConsecutiveBonusMice);
		Storage.saveInt(Storage.ID_STAT_TOTAL_BONUS_MICE, totalBonusMice);
    }

    /// <summary>
    /// Counts one play and checks achievement 56. The check uses equality, so it fires only on the
    /// call that raises times_played to exactly the threshold: with a value of 10, the call that
    /// goes from 9 to 10. After that, gotAchievement blocks it.
    /// </summary>
    public static void doAnimalsRun()
    {
        // raise stat
        times_played++;
        // check achievement 56
        if ((!Stats.gotAchievement[56]) && (Stats.times_played == Stats.ACHIV_56_VALUE))
        {
            // If a stored count already exceeds ACHIV_56_VALUE when the stats are loaded, equality
            // can never hold again and this branch is never reached.
            playerGetAchievement(56);
        }
    }

    /// <summary>
    /// Runs once per finished day. It raises daysCounter, tests the day-based achievements using
    /// the counters of the day just finished, then clears those counters and tests the unlockables
    /// 62 to 69. The per-day tests must run before the reset because they read that day's values.
    /// </summary>
    public static void checkDaysSurvived()
    {
        // raise stat
        Stats.daysCounter++;

        // check achievement 26
        if ((!Stats.gotAchievement[26]) && (Stats.daysCounter == (Stats.ACHIV_26_VALUE - 1)))
        {
            // Achievements 26 to 28 compare against the threshold minus one, so they fire one day
            // earlier than the other day checks. With ACHIV_26_VALUE = 5, achievement 26 unlocks
            // when daysCounter becomes 4.
            playerGetAchievement(26);
        }
        // check achievement 27
        if ((!Stats.gotAchievement[27]) && (Stats.daysCounter == (Stats.ACHIV_27_VALUE - 1)))
        {
            playerGetAchievement(27);
        }
        // check achievement 28
        if ((!Stats.gotAchievement[28]) && (Stats.daysCounter == (Stats.ACHIV_28_VALUE - 1)))
        {
            playerGetAchievement(28);
        }

        // check achievement 20
        if ((!Stats.gotAchievement[20]) && (Stats.daysCounter == Stats.ACHIV_20_VALUE) && (Stats.onlyGameMice == 0))
        {
            // Achievements 20 to 22 require onlyGameMice to be 0, meaning no mouse was eaten at
            // any point in this run up to the day that equals the threshold.
            playerGetAchievement(20);
        }
        // check achievement 21
        if ((!Stats.gotAchievement[21]) && (Stats.daysCounter == Stats.ACHIV_21_VALUE) && (Stats.onlyGameMice == 0))
        {
            playerGetAchievement(21);
        }
        // check achievement 22
        if ((!Stats.gotAchievement[22]) && (Stats.daysCounter == Stats.ACHIV_22_VALUE) && (Stats.onlyGameMice == 0))
        {
            playerGetAchievement(22);
        }

        // check achievement 38
        if ((!Stats.gotAchievement[38]) && (Stats.daysCounter == Stats.ACHIV_38_VALUE) && (Stats.digHoleCounter == Stats.appearHoleCounter))
        {
            // Achievements 38 to 40 compare whole-run totals: holes dug must equal holes that
            // appeared, for example 3 and 3. Both being 0 also passes.
            playerGetAchievement(38);
        }
        // check achievement 39
        if ((!Stats.gotAchievement[39]) && (Stats.daysCounter == Stats.ACHIV_39_VALUE) && (Stats.digHoleCounter == Stats.appearHoleCounter))
        {
            playerGetAchievement(39);
        }
        // check achievement 40
        if ((!Stats.gotAchievement[40]) && (Stats.daysCounter == Stats.ACHIV_40_VALUE) && (Stats.digHoleCounter == Stats.appearHoleCounter))
        {
            playerGetAchievement(40);
        }

        // check achievement 23
        if ((!Stats.gotAchievement[23]) && (Stats.daysCounter == Stats.ACHIV_23_VALUE) && (Stats.snakeDayCounter == 0))
        {
            // Achievements 23 to 25 use snakeDayCounter, which counts only today's snakes. They
            // unlock if no snake was eaten on the day that brings daysCounter to the threshold,
            // whatever happened on earlier days.
            playerGetAchievement(23);
        }
        // check achievement 24
        if ((!Stats.gotAchievement[24]) && (Stats.daysCounter == Stats.ACHIV_24_VALUE) && (Stats.snakeDayCounter == 0))
        {
            playerGetAchievement(24);
        }
        // check achievement 25
        if ((!Stats.gotAchievement[25]) && (Stats.daysCounter == Stats.ACHIV_25_VALUE) && (Stats.snakeDayCounter == 0))
        {
            playerGetAchievement(25);
        }

        // check achievement 29
        if ((!Stats.gotAchievement[29]) && (Stats.daysCounter == Stats.ACHIV_29_VALUE) && (Stats.sleepDayCounter == 1))
        {
            // Achievements 29 to 31 need sleepDayCounter to be exactly 1, meaning one
            // checkFallSleep call on that day; zero or two calls do not qualify.
            playerGetAchievement(29);
        }
        // check achievement 30
        if ((!Stats.gotAchievement[30]) && (Stats.daysCounter == Stats.ACHIV_30_VALUE) && (Stats.sleepDayCounter == 1))
        {
            playerGetAchievement(30);
        }
        // check achievement 31
        if ((!Stats.gotAchievement[31]) && (Stats.daysCounter == Stats.ACHIV_31_VALUE) && (Stats.sleepDayCounter == 1))
        {
            playerGetAchievement(31);
        }

        // check achievement 32
        if ((!Stats.gotAchievement[32]) && (Stats.daysCounter == Stats.ACHIV_32_VALUE) && (Stats.sleepDayCounter == 0))
        {
            // Achievements 32 to 34 need the day to have passed with no checkFallSleep call at
            // all.
            playerGetAchievement(32);
        }
        // check achievement 33
        if ((!Stats.gotAchievement[33]) && (Stats.daysCounter == Stats.ACHIV_33_VALUE) && (Stats.sleepDayCounter == 0))
        {
            playerGetAchievement(33);
        }
        // check achievement 34
        if ((!Stats.gotAchievement[34]) && (Stats.daysCounter == Stats.ACHIV_34_VALUE) && (Stats.sleepDayCounter == 0))
        {
            playerGetAchievement(34);
        }

        // check achievement 35
        if ((!Stats.gotAchievement[35]) && (Stats.daysCounter == Stats.ACHIV_35_VALUE) && (Stats.digHoleDayCounter == Stats.appearHoleDayCounter))
        {
            // Achievements 35 to 37 compare per-day counts: the holes dug today must equal the
            // holes that appeared today. A day with neither also qualifies.
            playerGetAchievement(35);
        }
        // check achievement 36
        if ((!Stats.gotAchievement[36]) && (Stats.daysCounter == Stats.ACHIV_36_VALUE) && (Stats.digHoleDayCounter == Stats.appearHoleDayCounter))
        {
            playerGetAchievement(36);
        }
        // check achievement 37
        if ((!Stats.gotAchievement[37]) && (Stats.daysCounter == Stats.ACHIV_37_VALUE) && (Stats.digHoleDayCounter == Stats.appearHoleDayCounter))
        {
            playerGetAchievement(37);
        }

        // check achievement 47
        if ((!Stats.gotAchievement[47]) && (Stats.daysCounter == Stats.ACHIV_47_VALUE) && (Stats.larvaDayCounter == 0))
        {
            // Achievements 47 to 49 need no larva eaten on the threshold day; larvaDayCounter is
            // raised only by checkEatLarvas.
            playerGetAchievement(47);
        }
        // check achievement 48
        if ((!Stats.gotAchievement[48]) && (Stats.daysCounter == Stats.ACHIV_48_VALUE) && (Stats.larvaDayCounter == 0))
        {
            playerGetAchievement(48);
        }
        // check achievement 49
        if ((!Stats.gotAchievement[49]) && (Stats.daysCounter == Stats.ACHIV_49_VALUE) && (Stats.larvaDayCounter == 0))
        {
            playerGetAchievement(49);
        }

        // check achievement 41
        if ((!Stats.gotAchievement[41]) && (Stats.daysCounter == Stats.ACHIV_41_VALUE) && (Stats.digHoleDayCounter == 0))
        {
            // Achievements 41 to 43 need no hole dug on the threshold day, regardless of how many
            // holes appeared.
            playerGetAchievement(41);
        }
        // check achievement 42
        if ((!Stats.gotAchievement[42]) && (Stats.daysCounter == Stats.ACHIV_42_VALUE) && (Stats.digHoleDayCounter == 0))
        {
            playerGetAchievement(42);
        }
        // check achievement 43
        if ((!Stats.gotAchievement[43]) && (Stats.daysCounter == Stats.ACHIV_43_VALUE) && (Stats.digHoleDayCounter == 0))
        {
            playerGetAchievement(43);
        }

        // reset
        Stats.snakeDayCounter = 0;
        // The day counters are cleared only after all the tests above. miceDaySection4Total is
        // zeroed as well, so the next day's bonus target must be set again before checkEatMice can
        // match it; with a target of 0, a counter that is at least 1 never matches.
        Stats.sleepDayCounter = 0;
        Stats.digHoleDayCounter = 0;
        Stats.appearHoleDayCounter = 0;
        Stats.larvaDayCounter = 0;
        Stats.miceDaySection4Total = 0;
        Stats.miceDaySection4Counter = 0;

        // check achievement 62
        if ((!Stats.gotAchievement[62]) && (Stats.daysCounter == Stats.ACHIV_62_VALUE))
        {
            // Unlockables 62 to 69 depend only on daysCounter, so running them after the reset
            // changes nothing. playerGetAchievement shows them with ShowMessageUnlock instead of
            // the trophy popup.
            playerGetAchievement(62);
        }
        // check achievement 63
        if ((!Stats.gotAchievement[63]) && (Stats.daysCounter == Stats.ACHIV_63_VALUE))
        {
            playerGetAchievement(63);
        }
        // check achievement 64
        if ((!Stats.gotAchievement[64]) && (Stats.daysCounter == Stats.ACHIV_64_VALUE))
        {
            playerGetAchievement(64);
        }
        // check achievement 65
        if ((!Stats.gotAchievement[65]) && (Stats.daysCounter == Stats.ACHIV_65_VALUE))
        {
            playerGetAchievement(65);
        }
        // check achievement 66
        if ((!Stats.gotAchievement[66]) && (Stats.daysCounter == Stats.ACHIV_66_VALUE))
        {
            playerGetAchievement(66);
        }
        // check achievement 67
        if ((!Stats.gotAchievement[67]) && (Stats.daysCounter == Stats.ACHIV_67_VALUE))
        {
            playerGetAchievement(67);
        }
        // check achievement 68
        if ((!Stats.gotAchievement[68]) && (Stats.daysCounter == Stats.ACHIV_68_VALUE))
        {
            playerGetAchievement(68);
        }
        // check achievement 69
        if ((!Stats.gotAchievement[69]) && (Stats.daysCounter == Stats.ACHIV_69_VALUE))
        {
            playerGetAchievement(69);
        }
    }

    /// <summary>
    /// Handles one mouse eaten. It raises the run and lifetime mouse counts, calls CheckEatAnimal,
    /// tests the mouse achievements, and on section-4 days tracks progress toward the day's bonus
    /// and the bonus streak.
    /// </summary>
    public static void checkEatMice()
    {
        // raise stat
        Stats.onlyGameMice++;
        // The lifetime counter is raised before the equality tests, so achievement 4 with a
        // threshold of 100 fires on the call that moves miceCounter from 99 to 100.
        Stats.miceCounter++;
        // CheckEatAnimal runs before the achievement tests, so its voice message call happens
        // before any trophy message for this mouse.
        Stats.CheckEatAnimal();
        // check achievement 4
        if ((!Stats.gotAchievement[4]) && (Stats.miceCounter == Stats.ACHIV_04_VALUE))
        {
            // Achievements 4, 10 and 16 each fire once, when miceCounter equals their own
            // threshold.
            playerGetAchievement(4);
        }
        // check achievement 10
        if ((!Stats.gotAchievement[10]) && (Stats.miceCounter == Stats.ACHIV_10_VALUE))
        {
            playerGetAchievement(10);
        }
        // check achievement 16
        if ((!Stats.gotAchievement[16]) && (Stats.miceCounter == Stats.ACHIV_16_VALUE))
        {
            playerGetAchievement(16);
        }
        // check achievement 19
		if ((!Stats.gotAchievement[19]) && (Stats.miceCounter == Stats.ACHIV_19_VALUE) && (Stats.scorpionsCounter >= Stats.ACHIV_19_VALUE)
            && (Stats.snakeCounter >= Stats.ACHIV_19_VALUE) && (Stats.cobraCounter >= Stats.ACHIV_19_VALUE))
		{
			// Achievement 19 needs all four lifetime counters (mice, scorpions, snakes, cobras) to
			// be at or above ACHIV_19_VALUE. Each eat method tests its own counter with equality
			// and the other three with >=, so it fires on whichever counter reaches the value
			// last. With a value of 50 and mice the last to reach it, it fires on the 50th mouse.
			playerGetAchievement(19);
		}

        // The section of the current day decides whether this mouse counts toward the timed bonus.
        // In other sections only the counts above change.
        if (Game.instance.GetLevelManager().getCurrentDay().GetSection() == 4)
        {
            // The on-screen mouse count is updated on every section-4 mouse, before the completion
            // test.
            miceDaySection4Counter++;
            // set ui
            GUIGame.instance.SetMouseTimeCurrent(miceDaySection4Counter);
            // check if complete

            if (miceDaySection4Counter == miceDaySection4Total)
            {
                // The bonus fires only on exact equality. A target of 5 triggers on the fifth
                // section-4 mouse of the day, and a sixth mouse makes the count 6, so the bonus
                // does not fire again that day.
                Game.instance.onPlayerGetMiceBonus();
                EGenerator.LevelManager.isGetMiceTimeBonus = true;

                // raise stats
                totalBonusMice++;

                // check for achievement 59
                if ((!Stats.gotAchievement[59]) && (Stats.totalBonusMice == Stats.ACHIV_59_VALUE))
                {
                    // Achievements 59 and 60 use the lifetime bonus count, which was raised just
                    // before these tests.
                    playerGetAchievement(59);
                }
                // check for achievement 60
                if ((!Stats.gotAchievement[60]) && (Stats.totalBonusMice == Stats.ACHIV_60_VALUE))
                {
                    playerGetAchievement(60);
                }

                // check total bonus mice in a row achievement
                if ((lastBonusMiceDay + 1) == daysCounter)
                {
                    // A streak continues only if the previous bonus was on the day before;
                    // otherwise the else branch restarts the streak at 1, counting today's bonus.
                    // With bonuses on days 3 and 4, consecutiveBonusMice becomes 2 on day 4.
                    consecutiveBonusMice++;
                    // ACHIV_61_VALUE serves twice: as the streak length and as the number of
                    // completed streaks needed for achievement 61. With a value of 3, bonuses on
                    // days 1, 2 and 3 complete one streak, the counter restarts at 0, and three
                    // such streaks unlock the achievement.
                    if (consecutiveBonusMice == Stats.ACHIV_61_VALUE)
                    {
                        // raise stats
                        totalConsecutiveBonusMice++;

                        // check achiev
                        if ((!Stats.gotAchievement[61]) && (Stats.totalConsecutiveBonusMice == Stats.ACHIV_61_VALUE))
                        {
                            // Achievement 61 is checked only when a streak completes, and only by
                            // equality on totalConsecutiveBonusMice.
                            playerGetAchievement(61);
                        }

                        // reset stats
                        consecutiveBonusMice = 0;
                    }
                }
                else
                {
                    // reset
                    consecutiveBonusMice = 1;
                }

                // save last time
                lastBonusMiceDay = daysCounter;
            }
        }
    }

	/// <summary>
	/// Handles one scorpion eaten. It raises the lifetime count, calls CheckEatAnimal, and tests
	/// achievements 1, 7 and 13 by exact threshold, plus the shared achievement 19.
	/// </summary>
	public static void checkEatScorpions()
	{
        // raise stat
		Stats.scorpionsCounter++;
        // Scorpions have no per-day counter, so no day-based achievement depends on them.
        Stats.CheckEatAnimal();
		// check achievement 1
		if ((!Stats.gotAchievement[1]) && (Stats.scorpionsCounter == Stats.ACHIV_01_VALUE))
		{
			playerGetAchievement(1);
		}
        // check achievement 7
		if ((!Stats.gotAchievement[7]) && (Stats.scorpionsCounter == Stats.ACHIV_07_VALUE))
		{
			playerGetAchievement(7);
		}
        // check achievement 13
		if ((!Stats.gotAchievement[13]) && (Stats.scorpionsCounter == Stats.ACHIV_13_VALUE))
		{
			playerGetAchievement(13);
		}
        // check achievement 19
		if ((!Stats.gotAchievement[19]) && (Stats.scorpionsCounter == Stats.ACHIV_19_VALUE) && (Stats.miceCounter >= Stats.ACHIV_19_VALUE)
            && (Stats.snakeCounter >= Stats.ACHIV_19_VALUE) && (Stats.cobraCounter >= Stats.ACHIV_19_VALUE))
		{
			playerGetAchievement(19);
		}
	}

	/// <summary>
	/// Handles one snake eaten. It raises both the lifetime count and the per-day count used by
	/// achievements 23 to 25, then runs the same kind of threshold tests as the other eat methods.
	/// </summary>
	public static void checkEatSnake()
	{
        // raise stat
		Stats.snakeCounter++;
        // This per-day count is what prevents the no-snake day achievements; cobras do not raise
        // it.
        Stats.snakeDayCounter++;
        Stats.CheckEatAnimal();
		// check achievement 2
		if ((!Stats.gotAchievement[2]) && (Stats.snakeCounter == Stats.ACHIV_02_VALUE))
		{
			playerGetAchievement(2);
		}
		// check achievement 8
		if ((!Stats.gotAchievement[8]) && (Stats.snakeCounter == Stats.ACHIV_08_VALUE))
		{
			playerGetAchievement(8);
		}
		// check achievement 14
		if ((!Stats.gotAchievement[14]) && (Stats.snakeCounter == Stats.ACHIV_14_VALUE))
		{
			playerGetAchievement(14);
		}
		// check achievement 19
		if ((!Stats.gotAchievement[19]) && (Stats.snakeCounter == Stats.ACHIV_19_VALUE) && (Stats.miceCounter >= Stats.ACHIV_19_VALUE)
             && (Stats.scorpionsCounter >= Stats.ACHIV_19_VALUE) && (Stats.cobraCounter >= Stats.ACHIV_19_VALUE))
		{
			playerGetAchievement(19);
		}
	}

	/// <summary>
	/// Handles one cobra eaten: lifetime count, CheckEatAnimal, and achievements 3, 9, 15 and the
	/// shared 19. It has no per-day counter.
	/// </summary>
	public static void checkEatCobra()
	{
        // raise stat
		Stats.cobraCounter++;
        Stats.CheckEatAnimal();
		// check achievement 3
		if ((!Stats.gotAchievement[3]) && (Stats.cobraCounter == Stats.ACHIV_03_VALUE))
		{
			playerGetAchievement(3);
		}
		// check achievement 9
		if ((!Stats.gotAchievement[9]) && (Stats.cobraCounter == Stats.ACHIV_09_VALUE))
		{
			playerGetAchievement(9);
		}
		// check achievement 15
		if ((!Stats.gotAchievement[15]) && (Stats.cobraCounter == Stats.ACHIV_15_VALUE))
		{
			playerGetAchievement(15);
		}
		// check achievement 19
		if ((!Stats.gotAchievement[19]) && (Stats.cobraCounter == Stats.ACHIV_19_VALUE) && (Stats.miceCounter >= Stats.ACHIV_19_VALUE) 
            && (Stats.scorpionsCounter >= Stats.ACHIV_19_VALUE) && (Stats.snakeCounter >= Stats.ACHIV_19_VALUE))
		{
			playerGetAchievement(19);
		}
	}

	/// <summary>
	/// Counts one jackal event and tests achievements 6, 12 and 18 by exact threshold.
	/// CheckEatAnimal is not called here, so animalsEaten and the voice line are not affected.
	/// </summary>
	public static void checkSmackJackal()
	{
        // raise stat
		Stats.smakJackalCounter++;
		// check achievement 6
		if ((!Stats.gotAchievement[6]) && (Stats.smakJackalCounter == Stats.ACHIV_06_VALUE))
		{
			playerGetAchievement(6);
		}
		// check achievement 12
		if ((!Stats.gotAchievement[12]) && (Stats.smakJackalCounter == Stats.ACHIV_12_VALUE))
		{
			playerGetAchievement(12);
		}
		// check achievement 18
		if ((!Stats.gotAchievement[18]) && (Stats.smakJackalCounter == Stats.ACHIV_18_VALUE))
		{
			playerGetAchievement(18);
		}
	}

	/// <summary>
	/// Counts one eagle event and tests achievements 5, 11 and 17. Like the jackal handler, it does
	/// not call CheckEatAnimal.
	/// </summary>
	public static void checkCatchEagle()
	{
        // raise stat
		Stats.catchEagleCounter++;
		// check achievement 5
		if ((!Stats.gotAchievement[5]) && (Stats.catchEagleCounter == Stats.ACHIV_05_VALUE))
		{
			playerGetAchievement(5);
		}
		// check achievement 11
		if ((!Stats.gotAchievement[11]) && (Stats.catchEagleCounter == Stats.ACHIV_11_VALUE))
		{
			playerGetAchievement(11);
		}
		// check achievement 17
		if ((!Stats.gotAchievement[17]) && (Stats.catchEagleCounter == Stats.ACHIV_17_VALUE))
		{
			playerGetAchievement(17);
		}
	}

    /// <summary>
    /// Records one hole appearing, in both the run total and today's count. No achievement is
    /// tested here; checkDaysSurvived reads both values at the end of the day.
    /// </summary>
    public static void addAppearDigHole()
    {
        // hole appeared
        Stats.appearHoleCounter++;
        Stats.appearHoleDayCounter++;
    }

    /// <summary>
    /// Records one hole dug, in both the run total and today's count, for the hole comparisons in
    /// checkDaysSurvived.
    /// </summary>
    public static void addDigHole()
    {
        // raise stat
        Stats.digHoleCounter++;
        Stats.digHoleDayCounter++;
    }

	/// <summary>
	/// Handles one larva eaten. It raises the lifetime and per-day larva counts, calls
	/// CheckEatAnimal, and tests achievements 44 to 46 by exact threshold.
	/// </summary>
	public static void checkEatLarvas()
	{
        // raise stat
		Stats.larvasCounter++;
        // The per-day count makes the day ineligible for achievements 47 to 49.
        Stats.larvaDayCounter++;
        Stats.CheckEatAnimal();
		// check achievement 44
		if ((!Stats.gotAchievement[44]) && (Stats.larvasCounter == Stats.ACHIV_44_VALUE))
		{
			playerGetAchievement(44);
		}
		// check achievement 45
		if ((!Stats.gotAchievement[45]) && (Stats.larvasCounter == Stats.ACHIV_45_VALUE))
		{
			playerGetAchievement(45);
		}
		// check achievement 46
		if ((!Stats.gotAchievement[46]) && (Stats.larvasCounter == Stats.ACHIV_46_VALUE))
		{
			playerGetAchievement(46);
		}
	}

	/// <summary>
	/// Counts one successful thorn escape and tests achievements 50 to 52 on the lifetime count. It
	/// does not call CheckEatAnimal.
	/// </summary>
	public static void checkGetOutThorn()
	{
        // raise stat
		Stats.getOutThornCounter++;
		// check achievement 50
		if ((!Stats.gotAchievement[50]) && (Stats.getOutThornCounter == Stats.ACHIV_50_VALUE))
		{
			playerGetAchievement(50);
		}
		// check achievement 51
		if ((!Stats.gotAchievement[51]) && (Stats.getOutThornCounter == Stats.ACHIV_51_VALUE))
		{
			playerGetAchievement(51);
		}
		// check achievement 52
		if ((!Stats.gotAchievement[52]) && (Stats.getOutThornCounter == Stats.ACHIV_52_VALUE))
		{
			playerGetAchievement(52);
		}
	}

	/// <summary>
	/// Counts one failed thorn escape on its own lifetime counter and tests achievements 53 to 55
	/// the same way.
	/// </summary>
	public static void checkDontGetOutThorn()
	{
        // raise stat
		Stats.notGetOutThornCounter++;
		// check achievement 53
		if ((!Stats.gotAchievement[53]) && (Stats.notGetOutThornCounter == Stats.ACHIV_53_VALUE))
		{
			playerGetAchievement(53);
		}
		// check achievement 54
		if ((!Stats.gotAchievement[54]) && (Stats.notGetOutThornCounter == Stats.ACHIV_54_VALUE))
		{
			playerGetAchievement(54);
		}
		// check achievement 55
		if ((!Stats.gotAchievement[55]) && (Stats.notGetOutThornCounter == Stats.ACHIV_55_VALUE))
		{
			playerGetAchievement(55);
		}
	}

    /// <summary>
    /// Shared step of the eat handlers. It raises animalsEaten, and when the random value drawn
    /// from GetRandom(0, 100) is below 55, has the player choose an eating voice line and displays
    /// it.
    /// </summary>
    public static void CheckEatAnimal()
    {
        Stats.animalsEaten++;

        if (Obnotia.Utils.Common.GetRandom(0, 100) < 55)
        {
            // AnimalEatVoice
            Game.instance.player.SelectEatAnimalVoice();
            // ShowMessage reads the text, index and time that the player object has just selected,
            // so SelectEatAnimalVoice must run first.
            GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, false);
        }
    }

    /// <summary>
    /// Counts a fall-asleep event for the current day only; checkDaysSurvived reads it for
    /// achievements 29 to 34 and then clears it.
    /// </summary>
    public static void checkFallSleep()
    {
        Stats.sleepDayCounter++;
    }

    /// <summary>
    /// Derives the player's rank from Storage flags rather than from gotAchievement. It counts the
    /// earned achievements with ids 1 to 61 by tier 0, 1 and 2, then applies the thresholds in
    /// order, so the last test that passes decides the rank.
    /// </summary>
    public static void checkRank()
    {
        string key = string.Empty;

        int numRankJ = 0;
        int numRankI = 0;
        int numRankH = 0;
        // The bound of 61 matches the size of achievements_ranks; ids 62 to 69 have no tier and
        // never count toward rank.
        for (int i = 1, j = 61; i <= j; i++)
        {
            key = "achv_" + i;
            // A key counts only if its stored value is exactly 1, the same rule initialize uses.
            bool got = Storage.loadInt(key, 0) == 1;
            if (got)
            {
                // Tier values other than 0, 1 and 2 fall through the switch and are not counted.
                switch (Stats.achievements_ranks[i])
                {
                    case 0:
                        numRankJ++;
                        break;
                    case 1:
                        numRankI++;
                        break;
                    case 2:
                        numRankH++;
                        break;
                }
            }
        }
        // Every call starts from the lowest rank J, so the rank can drop if stored flags were
        // removed.
        Stats.rankLetter = m_ranks[0][0];
        Stats.rankName = m_ranks[0][1];

        // Each passing test overwrites the one before. With 25 tier-0 and 7 tier-1 achievements,
        // the tier-0 tests go I, H, then G, and the tier-1 test at 6 then gives F, which is the
        // final rank. Any tier-2 count of 6 or more outranks every tier-0 or tier-1 result.
        if (numRankJ >= 6)
        {
            Stats.rankLetter = m_ranks[1][0];
            Stats.rankName = m_ranks[1][1];
        }

        if (numRankJ >= 12)
        {
            Stats.rankLetter = m_ranks[2][0];
            Stats.rankName = m_ranks[2][1];
        }

        if (numRankJ >= 20)
        {
            Stats.rankLetter = m_ranks[3][0];
            Stats.rankName = m_ranks[3][1];
        }

        // Tier-1 thresholds of 6, 12 and 20 map to ranks F, E and D, and they override whatever
        // the tier-0 counts produced.
        if (numRankI >= 6)
        {
            Stats.rankLetter = m_ranks[4][0];
            Stats.rankName = m_ranks[4][1];
        }

        if (numRankI >= 12)
        {
            Stats.rankLetter = m_ranks[5][0];
            Stats.rankName = m_ranks[5][1];
        }

        if (numRankI >= 20)
        {
            Stats.rankLetter = m_ranks[6][0];
            Stats.rankName = m_ranks[6][1];
        }

        // Tier-2 thresholds map to C at 6 and B at 12.
        if (numRankH >= 6)
        {
            Stats.rankLetter = m_ranks[7][0];
            Stats.rankName = m_ranks[7][1];
        }

        if (numRankH >= 12)
        {
            Stats.rankLetter = m_ranks[8][0];
            Stats.rankName = m_ranks[8][1];
        }

        // The top rank A needs 21 earned tier-2 achievements, whereas the other steps use 6, 12
        // and 20.
        if (numRankH >= 21)
        {
            Stats.rankLetter = m_ranks[9][0];
            Stats.rankName = m_ranks[9][1];
        }
    }

    /// <summary>
    /// Sets totalScore to score times days; 150 and 8 give 1200. Achievements 57 and 58 use &gt;=,
    /// so any total at or past the threshold unlocks them, unlike the exact-match counter checks.
    /// The product is plain int multiplication, so very large inputs wrap around.
    /// </summary>
    public static void checkTotalScore(int score, int days)
    {
        totalScore = score * days;
        if ((!Stats.gotAchievement[57]) && (totalScore >= Stats.ACHIV_57_VALUE))
        {
            playerGetAchievement(57);
        }
        if ((!Stats.gotAchievement[58]) && (totalScore >= Stats.ACHIV_58_VALUE))
        {
            playerGetAchievement(58);
        }
    }

    public static void playerGetAchievement(int index)
    {
        // The flag is set in memory before the save and the announcement. There is no
        // already-earned check here, so callers guard with gotAchievement. An index outside the
        // array throws IndexOutOfRangeException, while an in-range id outside 1 to 69 only sets
        // the flag.
        Stats.gotAchievement[index] = true;
        switch (index)
        {
            // Each case logs the name, stores 1 under that achievement's own Storage id, and shows
            // the trophy popup with the name loaded by LoadBadWordsFilter.
            case 1:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_01_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_01, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_01_NAME);
                break;
            case 2:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_02_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_02, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_02_NAME);
                break;
            case 3:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_03_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_03, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_03_NAME);
                break;
            case 4:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_04_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_04, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_04_NAME);
                break;
            case 5:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_05_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_05, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_05_NAME);
                break;
            case 6:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_06_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_06, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_06_NAME);
                break;
            case 7:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_07_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_07, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_07_NAME);
                break;
            case 8:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_08_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_08, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_08_NAME);
                break;
            case 9:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_09_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_09, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_09_NAME);
                break;
            case 10:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_10_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_10, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_10_NAME);
                break;
            case 11:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_11_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_11, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_11_NAME);
                break;
            case 12:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_12_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_12, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_12_NAME);
                break;
            case 13:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_13_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_13, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_13_NAME);
                break;
            case 14:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_14_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_14, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_14_NAME);
                break;
            case 15:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_15_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_15, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_15_NAME);
                break;
            case 16:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_16_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_16, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_16_NAME);
                break;
            case 17:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_17_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_17, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_17_NAME);
                break;
            case 18:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_18_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_18, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_18_NAME);
                break;
            case 19:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_19_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_19, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_19_NAME);
                break;
            case 20:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_20_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_20, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_20_NAME);
                break;
            case 21:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_21_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_21, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_21_NAME);
                break;
            case 22:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_22_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_22, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_22_NAME);
                break;
            case 23:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_23_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_23, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_23_NAME);
                break;
            case 24:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_24_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_24, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_24_NAME);
                break;
            case 25:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_25_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_25, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_25_NAME);
                break;
            case 26:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_26_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_26, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_26_NAME);
                break;
            case 27:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_27_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_27, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_27_NAME);
                break;
            case 28:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_28_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_28, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_28_NAME);
                break;
            case 29:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_29_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_29, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_29_NAME);
                break;
            case 30:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_30_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_30, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_30_NAME);
                break;
            case 31:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_31_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_31, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_31_NAME);
                break;
            case 32:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_32_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_32, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_32_NAME);
                break;
            case 33:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_33_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_33, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_33_NAME);
                break;
            case 34:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_34_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_34, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_34_NAME);
                break;
            case 35:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_35_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_35, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_35_NAME);
                break;
            case 36:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_36_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_36, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_36_NAME);
                break;
            case 37:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_37_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_37, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_37_NAME);
                break;
            case 38:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_38_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_38, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_38_NAME);
                break;
            case 39:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_39_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_39, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_39_NAME);
                break;
            case 40:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_40_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_40, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_40_NAME);
                break;
            case 41:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_41_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_41, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_41_NAME);
                break;
            case 42:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_42_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_42, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_42_NAME);
                break;
            case 43:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_43_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_43, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_43_NAME);
                break;
            case 44:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_44_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_44, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_44_NAME);
                break;
            case 45:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_45_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_45, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_45_NAME);
                break;
            case 46:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_46_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_46, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_46_NAME);
                break;
            case 47:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_47_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_47, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_47_NAME);
                break;
            case 48:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_48_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_48, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_48_NAME);
                break;
            case 49:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_49_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_49, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_49_NAME);
                break;
            case 50:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_50_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_50, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_50_NAME);
                break;
            case 51:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_51_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_51, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_51_NAME);
                break;
            case 52:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_52_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_52, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_52_NAME);
                break;
            case 53:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_53_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_53, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_53_NAME);
                break;
            case 54:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_54_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_54, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_54_NAME);
                break;
            case 55:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_55_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_55, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_55_NAME);
                break;
            case 56:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_56_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_56, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_56_NAME);
                break;
            case 57:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_57_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_57, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_57_NAME);
                break;
            case 58:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_58_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_58, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_58_NAME);
                break;
            case 59:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_59_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_59, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_59_NAME);
                break;
            case 60:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_60_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_60, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_60_NAME);
                break;
            case 61:
                Debug.Log("ACHIEVEMENT: " + Stats.ACHIV_61_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_61, 1);
                GUIGame.instance.ShowMessageTrophy(Stats.ACHIV_61_NAME);
                break;
            // Cases 62 to 69 are unlockables: they log with a different prefix and use
            // ShowMessageUnlock instead of the trophy popup, while still saving a flag in the same
            // way.
            case 62:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_62_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_62, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_62_NAME);
                break;
            case 63:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_63_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_63, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_63_NAME);
                break;
            case 64:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_64_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_64, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_64_NAME);
                break;
            case 65:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_65_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_65, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_65_NAME);
                break;
            case 66:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_66_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_66, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_66_NAME);
                break;
            case 67:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_67_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_67, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_67_NAME);
                break;
            case 68:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_68_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_68, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_68_NAME);
                break;
            case 69:
                Debug.Log("UNLOCKABLE: " + Stats.ACHIV_69_NAME);
                Storage.saveInt(Storage.ID_WIN_ACHIEVEMENT_69, 1);
                GUIGame.instance.ShowMessageUnlock(Stats.ACHIV_69_NAME);
                break;
        }
    }

    #region Load Helpers
    /// <summary>
    /// Fills ACHIV_01_NAME to ACHIV_69_NAME from the "achievements" section, choosing the plain or
    /// censored key for each. shortString has NUM_ACHIEVEMENT entries and indices 0 to 68 are read
    /// below, so NUM_ACHIEVEMENT must be at least 69.
    /// </summary>
    private static void LoadBadWordsFilter(Obnotia.Data.XmlData settings)
    {
        bool uncensored = Game.uncensored;
        bool wordTmp;

        // BadWords
        string[] shortString = new string[Storage.NUM_ACHIEVEMENT];
        for (int i = 0; i < shortString.Length; i++)
        {
            // Achievement ids are padded to two digits in the name key: i = 4 gives "05" and the
            // key "achiev_05_name", while i = 11 gives "achiev_12_name".
            string index = (string.Empty + (i + 1));
            if ((i + 1) < 10)
                index = "0" + index;
            shortString[i] = "achiev_" + index + "_name";

            // The flag key is not padded ("badwords5" for id 5), unlike the name key. bool.Parse
            // throws on any value other than True or False.
            wordTmp = bool.Parse(settings.getDataString("achievements", "badwords" + (i + 1), true));
            // When censoring is active and the flag is set, the key becomes, for example,
            // "achiev_05_name_c", and the censored entry is read.
            if (!uncensored && wordTmp)
                shortString[i] = shortString[i] + "_c";
        }

        // shortString[k] holds the key for achievement k + 1, so each name field reads the entry
        // one below its own number.
        Stats.ACHIV_01_NAME = settings.getDataString("achievements", shortString[0], true);
        Stats.ACHIV_02_NAME = settings.getDataString("achievements", shortString[1], true);
        Stats.ACHIV_03_NAME = settings.getDataString("achievements", shortString[2], true);
        Stats.ACHIV_04_NAME = settings.getDataString("achievements", shortString[3], true);
        Stats.ACHIV_05_NAME = settings.getDataString("achievements", shortString[4], true);
        Stats.ACHIV_06_NAME = settings.getDataString("achievements", shortString[5], true);
        Stats.ACHIV_07_NAME = settings.getDataString("achievements", shortString[6], true);
        Stats.ACHIV_08_NAME = settings.getDataString("achievements", shortString[7], true);
        Stats.ACHIV_09_NAME = settings.getDataString("achievements", shortString[8], true);
        Stats.ACHIV_10_NAME = settings.getDataString("achievements", shortString[9], true);
        Stats.ACHIV_11_NAME = settings.getDataString("achievements", shortString[10], true);
        Stats.ACHIV_12_NAME = settings.getDataString("achievements", shortString[11], true);
        Stats.ACHIV_13_NAME = settings.getDataString("achievements", shortString[12], true);
        Stats.ACHIV_14_NAME = settings.getDataString("achievements", shortString[13], true);
        Stats.ACHIV_15_NAME = settings.getDataString("achievements", shortString[14], true);
        Stats.ACHIV_16_NAME = settings.getDataString("achievements", shortString[15], true);
        Stats.ACHIV_17_NAME = settings.getDataString("achievements", shortString[16], true);
        Stats.ACHIV_18_NAME = settings.getDataString("achievements", shortString[17], true);
        Stats.ACHIV_19_NAME = settings.getDataString("achievements", shortString[18], true);
        Stats.ACHIV_20_NAME = settings.getDataString("achievements", shortString[19], true);
        Stats.ACHIV_21_NAME = settings.getDataString("achievements", shortString[20], true);
        Stats.ACHIV_22_NAME = settings.getDataString("achievements", shortString[21], true);
        Stats.ACHIV_23_NAME = settings.getDataString("achievements", shortString[22], true);
        Stats.ACHIV_24_NAME = settings.getDataString("achievements", shortString[23], true);
        Stats.ACHIV_25_NAME = settings.getDataString("achievements", shortString[24], true);
        Stats.ACHIV_26_NAME = settings.getDataString("achievements", shortString[25], true);
        Stats.ACHIV_27_NAME = settings.getDataString("achievements", shortString[26], true);
        Stats.ACHIV_28_NAME = settings.getDataString("achievements", shortString[27], true);
        Stats.ACHIV_29_NAME = settings.getDataString("achievements", shortString[28], true);
        Stats.ACHIV_30_NAME = settings.getDataString("achievements", shortString[29], true);
        Stats.ACHIV_31_NAME = settings.getDataString("achievements", shortString[30], true);
        Stats.ACHIV_32_NAME = settings.getDataString("achievements", shortString[31], true);
        Stats.ACHIV_33_NAME = settings.getDataString("achievements", shortString[32], true);
        Stats.ACHIV_34_NAME = settings.getDataString("achievements", shortString[33], true);
        Stats.ACHIV_35_NAME = settings.getDataString("achievements", shortString[34], true);
        Stats.ACHIV_36_NAME = settings.getDataString("achievements", shortString[35], true);
        Stats.ACHIV_37_NAME = settings.getDataString("achievements", shortString[36], true);
        Stats.ACHIV_38_NAME = settings.getDataString("achievements", shortString[37], true);
        Stats.ACHIV_39_NAME = settings.getDataString("achievements", shortString[38], true);
        Stats.ACHIV_40_NAME = settings.getDataString("achievements", shortString[39], true);
        Stats.ACHIV_41_NAME = settings.getDataString("achievements", shortString[40], true);
        Stats.ACHIV_42_NAME = settings.getDataString("achievements", shortString[41], true);
        Stats.ACHIV_43_NAME = settings.getDataString("achievements", shortString[42], true);
        Stats.ACHIV_44_NAME = settings.getDataString("achievements", shortString[43], true);
        Stats.ACHIV_45_NAME = settings.getDataString("achievements", shortString[44], true);
        Stats.ACHIV_46_NAME = settings.getDataString("achievements", shortString[45], true);
        Stats.ACHIV_47_NAME = settings.getDataString("achievements", shortString[46], true);
        Stats.ACHIV_48_NAME = settings.getDataString("achievements", shortString[47], true);
        Stats.ACHIV_49_NAME = settings.getDataString("achievements", shortString[48], true);
        Stats.ACHIV_50_NAME = settings.getDataString("achievements", shortString[49], true);
        Stats.ACHIV_51_NAME = settings.getDataString("achievements", shortString[50], true);
        Stats.ACHIV_52_NAME = settings.getDataString("achievements", shortString[51], true);
        Stats.ACHIV_53_NAME = settings.getDataString("achievements", shortString[52], true);
        Stats.ACHIV_54_NAME = settings.getDataString("achievements", shortString[53], true);
        Stats.ACHIV_55_NAME = settings.getDataString("achievements", shortString[54], true);
        Stats.ACHIV_56_NAME = settings.getDataString("achievements", shortString[55], true);
        Stats.ACHIV_57_NAME = settings.getDataString("achievements", shortString[56], true);
        Stats.ACHIV_58_NAME = settings.getDataString("achievements", shortString[57], true);
        Stats.ACHIV_59_NAME = settings.getDataString("achievements", shortString[58], true);
        Stats.ACHIV_60_NAME = settings.getDataString("achievements", shortString[59], true);
        Stats.ACHIV_61_NAME = settings.getDataString("achievements", shortString[60], true);
        Stats.ACHIV_62_NAME = settings.getDataString("achievements", shortString[61], true);
        Stats.ACHIV_63_NAME = settings.getDataString("achievements", shortString[62], true);
        Stats.ACHIV_64_NAME = settings.getDataString("achievements", shortString[63], true);
        Stats.ACHIV_65_NAME = settings.getDataString("achievements", shortString[64], true);
        Stats.ACHIV_66_NAME = settings.getDataString("achievements", shortString[65], true);
        Stats.ACHIV_67_NAME = settings.getDataString("achievements", shortString[66], true);
        Stats.ACHIV_68_NAME = settings.getDataString("achievements", shortString[67], true);
        Stats.ACHIV_69_NAME = settings.getDataString("achievements", shortString[68], true);
        // The key array is local and is not needed once all the names are read.
        shortString = null;
    }

    /// <summary>
    /// Reads the 69 numeric thresholds used by the check methods, then the tier of achievements 1
    /// to 61 for checkRank. Ids 62 to 69 get no tier, which matches checkRank's loop bound.
    /// </summary>
    private static void LoadAchievementRanks(Obnotia.Data.XmlData settings)
    {
        // Each threshold is read from an unpadded-suffix key such as "achiev_01_value"; the
        // numbers are already two-digit in these literals.
        Stats.ACHIV_01_VALUE = settings.getDataInt("achievements", "achiev_01_value");
        Stats.ACHIV_02_VALUE = settings.getDataInt("achievements", "achiev_02_value");
        Stats.ACHIV_03_VALUE = settings.getDataInt("achievements", "achiev_03_value");
        Stats.ACHIV_04_VALUE = settings.getDataInt("achievements", "achiev_04_value");
        Stats.ACHIV_05_VALUE = settings.getDataInt("achievements", "achiev_05_value");
        Stats.ACHIV_06_VALUE = settings.getDataInt("achievements", "achiev_06_value");
        Stats.ACHIV_07_VALUE = settings.getDataInt("achievements", "achiev_07_value");
        Stats.ACHIV_08_VALUE = settings.getDataInt("achievements", "achiev_08_value");
        Stats.ACHIV_09_VALUE = settings.getDataInt("achievements", "achiev_09_value");
        Stats.ACHIV_10_VALUE = settings.getDataInt("achievements", "achiev_10_value");
        Stats.ACHIV_11_VALUE = settings.getDataInt("achievements", "achiev_11_value");
        Stats.ACHIV_12_VALUE = settings.getDataInt("achievements", "achiev_12_value");
        Stats.ACHIV_13_VALUE = settings.getDataInt("achievements", "achiev_13_value");
        Stats.ACHIV_14_VALUE = settings.getDataInt("achievements", "achiev_14_value");
        Stats.ACHIV_15_VALUE = settings.getDataInt("achievements", "achiev_15_value");
        Stats.ACHIV_16_VALUE = settings.getDataInt("achievements", "achiev_16_value");
        Stats.ACHIV_17_VALUE = settings.getDataInt("achievements", "achiev_17_value");
        Stats.ACHIV_18_VALUE = settings.getDataInt("achievements", "achiev_18_value");
        Stats.ACHIV_19_VALUE = settings.getDataInt("achievements", "achiev_19_value");
        Stats.ACHIV_20_VALUE = settings.getDataInt("achievements", "achiev_20_value");
        Stats.ACHIV_21_VALUE = settings.getDataInt("achievements", "achiev_21_value");
        Stats.ACHIV_22_VALUE = settings.getDataInt("achievements", "achiev_22_value");
        Stats.ACHIV_23_VALUE = settings.getDataInt("achievements", "achiev_23_value");
        Stats.ACHIV_24_VALUE = settings.getDataInt("achievements", "achiev_24_value");
        Stats.ACHIV_25_VALUE = settings.getDataInt("achievements", "achiev_25_value");
        Stats.ACHIV_26_VALUE = settings.getDataInt("achievements", "achiev_26_value");
        Stats.ACHIV_27_VALUE = settings.getDataInt("achievements", "achiev_27_value");
        Stats.ACHIV_28_VALUE = settings.getDataInt("achievements", "achiev_28_value");
        Stats.ACHIV_29_VALUE = settings.getDataInt("achievements", "achiev_29_value");
        Stats.ACHIV_30_VALUE = settings.getDataInt("achievements", "achiev_30_value");
        Stats.ACHIV_31_VALUE = settings.getDataInt("achievements", "achiev_31_value");
        Stats.ACHIV_32_VALUE = settings.getDataInt("achievements", "achiev_32_value");
        Stats.ACHIV_33_VALUE = settings.getDataInt("achievements", "achiev_33_value");
        Stats.ACHIV_34_VALUE = settings.getDataInt("achievements", "achiev_34_value");
        Stats.ACHIV_35_VALUE = settings.getDataInt("achievements", "achiev_35_value");
        Stats.ACHIV_36_VALUE = settings.getDataInt("achievements", "achiev_36_value");
        Stats.ACHIV_37_VALUE = settings.getDataInt("achievements", "achiev_37_value");
        Stats.ACHIV_38_VALUE = settings.getDataInt("achievements", "achiev_38_value");
        Stats.ACHIV_39_VALUE = settings.getDataInt("achievements", "achiev_39_value");
        Stats.ACHIV_40_VALUE = settings.getDataInt("achievements", "achiev_40_value");
        Stats.ACHIV_41_VALUE = settings.getDataInt("achievements", "achiev_41_value");
        Stats.ACHIV_42_VALUE = settings.getDataInt("achievements", "achiev_42_value");
        Stats.ACHIV_43_VALUE = settings.getDataInt("achievements", "achiev_43_value");
        Stats.ACHIV_44_VALUE = settings.getDataInt("achievements", "achiev_44_value");
        Stats.ACHIV_45_VALUE = settings.getDataInt("achievements", "achiev_45_value");
        Stats.ACHIV_46_VALUE = settings.getDataInt("achievements", "achiev_46_value");
        Stats.ACHIV_47_VALUE = settings.getDataInt("achievements", "achiev_47_value");
        Stats.ACHIV_48_VALUE = settings.getDataInt("achievements", "achiev_48_value");
        Stats.ACHIV_49_VALUE = settings.getDataInt("achievements", "achiev_49_value");
        Stats.ACHIV_50_VALUE = settings.getDataInt("achievements", "achiev_50_value");
        Stats.ACHIV_51_VALUE = settings.getDataInt("achievements", "achiev_51_value");
        Stats.ACHIV_52_VALUE = settings.getDataInt("achievements", "achiev_52_value");
        Stats.ACHIV_53_VALUE = settings.getDataInt("achievements", "achiev_53_value");
        Stats.ACHIV_54_VALUE = settings.getDataInt("achievements", "achiev_54_value");
        Stats.ACHIV_55_VALUE = settings.getDataInt("achievements", "achiev_55_value");
        Stats.ACHIV_56_VALUE = settings.getDataInt("achievements", "achiev_56_value");
        Stats.ACHIV_57_VALUE = settings.getDataInt("achievements", "achiev_57_value");
        Stats.ACHIV_58_VALUE = settings.getDataInt("achievements", "achiev_58_value");
        Stats.ACHIV_59_VALUE = settings.getDataInt("achievements", "achiev_59_value");
        Stats.ACHIV_60_VALUE = settings.getDataInt("achievements", "achiev_60_value");
        Stats.ACHIV_61_VALUE = settings.getDataInt("achievements", "achiev_61_value");
        Stats.ACHIV_62_VALUE = settings.getDataInt("achievements", "achiev_62_value");
        Stats.ACHIV_63_VALUE = settings.getDataInt("achievements", "achiev_63_value");
        Stats.ACHIV_64_VALUE = settings.getDataInt("achievements", "achiev_64_value");
        Stats.ACHIV_65_VALUE = settings.getDataInt("achievements", "achiev_65_value");
        Stats.ACHIV_66_VALUE = settings.getDataInt("achievements", "achiev_66_value");
        Stats.ACHIV_67_VALUE = settings.getDataInt("achievements", "achiev_67_value");
        Stats.ACHIV_68_VALUE = settings.getDataInt("achievements", "achiev_68_value");
        Stats.ACHIV_69_VALUE = settings.getDataInt("achievements", "achiev_69_value");
        // The array is sized one past the count so that the index equals the achievement id; slot
        // 0 stays 0 and is never read by checkRank.
        int totalAchievements = 61;
        achievements_ranks = new int[totalAchievements + 1];
        string rank = string.Empty;
        for (int i = 1; i <= totalAchievements; i++)
        {
            // The key is padded by hand: i = 7 gives "achiev_07_rank" and i = 15 gives
            // "achiev_15_rank", matching the naming of the other keys.
            if (i < 10)
                rank = "achiev_0" + i + "_rank";
            else
                rank = "achiev_" + i + "_rank";
            // The stored value is the tier that checkRank counts; 0, 1 and 2 are the only values
            // it recognises.
            achievements_ranks[i] = settings.getDataInt("achievements", rank);
        }
    }
    #endregion
}
