/*
 * Loads a table of float constants and serves them by constant type for the current level. The
 * constructor allocates six columns of 90 zeroed floats. Initialize resets the level to Normal and
 * then fills the array from the "GlobalConst" table file. In that file each row is one constant
 * and each of its six cells fills one column. GetValue reads through the singleton, using the
 * static level as the column and the constant's ordinal as the row. The table must therefore be
 * initialized before values are read, and the level can be changed at any time with SetLevel.
 */
using System.Globalization;
using UnityEngine;

public enum GlobalConstTBLType
{
    // Arm
    ARM_SPEED,
    ARM_SPEED_ACCEL,
    UPPERBODY_ANGLE_SPEED,
    BATSWING_READY_TIME,
    CONTACT_DOWN_SHOT,
    COMMIT_INITIAL,
    COMMIT_SHORTTIME,
    COMMIT_SPEED,
    SWING_ANGLE_CORRECTION_R,
    SWING_ANGLE_CORRECTION_L,
    SHOCK_STOP_SUCCEED,
    BATNOUT_THRESHOLD,

    // Ball
    BALL_DEADCOUNT,
    BALL_EXPECT_LENGTH,
    BALL_GRAVITY,
    BALL_HIT_DEADWAIT_NORMAL,
    BALL_HIT_DEADWAIT_BODYEND,
    BALL_RADIUS,
    BALL_SENDOFF_DISTANCE,
    BATFLY_RUNTIME1,
    BATFLY_RUNTIME2,
    BATSPEED_HR,
    BATSPEED_MIN,
    COOL_SPEED_50_OVER,
    COOL_SPEED_MIN,
    COOL_SPEED_NORMAL,
    HIT_ANGLE,
    HIT_BACKSPIN,
    HIT_DISTANCE,
    HIT_ERROR_ANGLE_NORMAL,
    HIT_ERROR_ANGLE_WEAK,
    HIT_ERROR_ANGLE_COUNTER,
    HIT_GROUNDER_NORMAL,
    HIT_GROUNDER_DOWNSWING,
    HIT_GROUNDER_SHOCK,   
    HIT_GROUNDER_ROLLING,   
    HIT_HEIGHT,
    HIT_HEIGHT_ROLLING,
    HIT_HEIGHT_SHOCK,
    HIT_HEIGHT_DOWNSWING,
    HIT_HEIGHT_FLYBALL,
    HIT_PIERCE,
    HIT_PIERCE_ADJUST_SIX,    
    HIT_PIERCE_MAX,
    HIT_PIERCE_NORMAL,
    HIT_PIERCE_SHOCK,
    HIT_RIGHT_ANGLE,    
    HIT_LEFT_ANGLE,     
    HIT_RIGHT_FAULT,    
    HIT_LEFT_FAULT,    
    HIT_SPEED_MIN,
    HIT_SPEED_MAX,
    POPFRONT,
    RESISTANCE_INIT,
    RESISTANCE_RATIO,
    RUN_PERCENT_DEFAULT,
    SPEED_LOST_NO_STAY,
    SPEED_LOST_NO_LANDING,
    ROLLING_EXP,
    ROLLING_LEFT_EXP,
    ROLLING_RIGHT_EXP,
    ROLLING_EXP_CUTOFF_DIST,
    ROLLING_SPIN_MAX,
    ROLLING_SPIN_MIN,
    ROLLING_HOP_LEVEL,
    ROLLING_SPEED_RATE_MIN,
    RATING_RANDOM_POWER,
    RATING_SPEED_PENALTY,
    RATING_SPEED_BONUS_MIN,
    GRAVITY_STEEPER_NORMAL,
    GRAVITY_STEEPER_HIGH,
    STEEPER_MIN_TANGENT,
    STEEPER_MAX_TANGENT,
    STEEPER_ADJUST_VELOCITY,
    HEIGHT_RATE_15,
    HEIGHT_RATE_30,
    HEIGHT_RATE_50,
    SENSITIVE_HIT_BAT_RECT,

    // Ball_Grapic
    CAMDIST_CHANGE_MIN_DISTANCE,
    CAMDIST_CHANGE_MIN_HEIGTH,
    CAMDIST_PLUS_BALL_BRIGHTNESS_0,
    CAMDIST_PLUS_BALL_BRIGHTNESS_1,
    CAMDIST_PLUS_BALL_BRIGHTNESS_2,
    CAMDIST_PLUS_BALL_BRIGHTNESS_3,
    CAMDIST_PLUS_BALL_BRIGHTNESS_4,
    CAMDIST_PLUS_BALL_BRIGHTNESS_5,
    CAMDIST_PLUS_BALL_BRIGHTNESS_6,
    CAMDIST_PLUS_BALL_BRIGHTNESS_7,
    CAMDIST_PLUS_BALL_FOG,
    CAMDIST_PLUS_BALL_MAGNIFY_0,
    CAMDIST_PLUS_BALL_MAGNIFY_1,
    CAMDIST_PLUS_BALL_MAGNIFY_2,
    CAMDIST_PLUS_BALL_MAGNIFY_3,
    CAMDIST_PLUS_BALL_MAGNIFY_4,
    CAMDIST_PLUS_BALL_MAGNIFY_5,
    CAMDIST_PLUS_BALL_MAGNIFY_6,
    CAMDIST_PLUS_BALL_MAGNIFY_7,
    CAMDIST_PLUS_TIMER,
    CAMERA_BALLIN_MAX_TIME,     
    CAMERA_BALLTYPE_CHANGE_COUNT,
    CAMERA_DIFFERENCEFRONT_0,     
    CAMERA_DIFFERENCEFRONT_1,     
    CAMERA_DIFFERENCEFRONT_2,     
    CAMERA_DIFFERENCEFRONT_3,      
    CAMERA_DIFFERENCEFRONT_4,      
    CAMERA_DIFFERENCEFRONT_5,       
    CAMERA_DIFFERENCEFRONT_6,      
    CAMERA_DIFFERENCEFRONT_7,      
    CAMERA_DIFFERENCEONLE_0,       
    CAMERA_DIFFERENCEONLE_1,       
    CAMERA_DIFFERENCEONLE_2,       
    CAMERA_DIFFERENCEONLE_3,       
    CAMERA_DIFFERENCEONLE_4,       
    CAMERA_DIFFERENCEONLE_5,       
    CAMERA_DIFFERENCEONLE_6,       
    CAMERA_DIFFERENCEONLE_7,       
    CAMERA_DIFFERENCEWIDTH_0,     
    CAMERA_DIFFERENCEWIDTH_1,     
    CAMERA_DIFFERENCEWIDTH_2,     
    CAMERA_DIFFERENCEWIDTH_3,     
    CAMERA_DIFFERENCEWIDTH_4,     
    CAMERA_DIFFERENCEWIDTH_5,     
    CAMERA_DIFFERENCEWIDTH_6,     
    CAMERA_DIFFERENCEWIDTH_7,     
    CAMERA_DIFFERENCEWIDTH_8,     
    CAMERA_DIFFERENCEWIDTH_9,     
    CAMERA_PLUS_BALL_BRIGHTNESS,   
    CAMERA_PLUS_BALL_FOG,          
    CAMERA_PLUS_BALL_MAGNIFY_0,    
    CAMERA_PLUS_BALL_MAGNIFY_1,    
    CAMERA_PLUS_BALL_MAGNIFY_2,     
    CAMERA_PLUS_BALL_MAGNIFY_3,     
    CAMERA_PLUS_BALL_MAGNIFY_4,     
    CAMERA_PLUS_BALL_MAGNIFY_5,      
    CAMERA_PLUS_BALL_MAGNIFY_6,     
    CAMERA_PLUS_BALL_MAGNIFY_7,  
    CAMERA_PLUS_BALL_MAGNIFY_8,     
    CAMERA_PLUS_BALL_MAGNIFY_9,  
    CAMERA_PLUS_TIMER,              
    CAMERA_PLUS_POWERCLASS_0,      
    CAMERA_PLUS_POWERCLASS_1,      
    CAMERA_PLUS_POWERCLASS_2,      
    CAMERA_PLUS_POWERCLASS_3,      
    CAMERA_PLUS_POWERCLASS_4,      
    CAMERA_PLUS_POWERCLASS_5,      
    CAMERA_PLUS_POWERCLASS_6,      
    CAMERA_PLUS_POWERCLASS_7,      
    CAMERA_PLUS_POWERCLASS_8,      
    CAMERA_PLUS_POWERCLASS_9,      

    // NetworK
    CONNECT_TIMEOUT,

    // JudgeSystem
    COUNT_DOWN_TIME,
    DASH_GROUNDER_ERROR,
    DASH_GROUNDER_ERROR_MOVE,

    // Fielding
    BASERUN_DEBUG_CHECK_ONE,
    BASERUN_DEBUG_CHECK_TWO,
    SPEED_SLOW,

    // CameraLine
    CAMERA_CENTERLF,
    CAMERA_CENTERLF_ROLLINGADD,
    CAMERA_CONVIEW_DIST,
    CAMERA_CONVIEW_MOVEX,
    CAMERA_HITTURNLF_0,
    CAMERA_HITTURNLF_1,
    CAMERA_HITTURNLF_2,
    CAMERA_HITTURNLF_3,
    CAMERA_HITTURNLF_4,
    CAMERA_HITTURNLF_5,
    CAMERA_HITTURNLF_6,
    CAMERA_HITTURNLF_7,
    CAMERA_HITTURNLF_8,
    CAMERA_HITTURNLF_9,
    CAMERA_HITTURN_ROLLING,
    CAMERA_MAXINCDIR,
    CAMERA_OUTFROARDIST_BUNT,
    CAMERA_OUTFROARDIST_GATCHOICE,
    CAMERA_OUTFROARDIST_WEAKCOUNTER,
    CAMERA_OUTRIGHTLF_0,
    CAMERA_OUTRIGHTLF_1,
    CAMERA_OUTRIGHTLF_2,
    CAMERA_OUTRIGHTLF_3,
    CAMERA_OUTRIGHTLF_4,
    CAMERA_OUTRIGHTLF_5,
    CAMERA_OUTRIGHTLF_6, 
    CAMERA_OUTRIGHTLF_7, 
    CAMERA_OUTRIGHTLF_8, 
    CAMERA_OUTRIGHTLF_9, 
    CAMERA_PITCHING_WIDTHOUTDIST,
    CAMERA_REV,
    CAMERA_REV_LIMIT_HITCOUNT_0,
    CAMERA_REV_LIMIT_HITCOUNT_1,
    CAMERA_REV_LIMIT_HITCOUNT_2,
    CAMERA_REV_LIMIT_HITCOUNT_3,

    // MotionChange
    HITCOUNTERCUT_GAP,

    // Ball_Logic
    BALL_HIT_ADJUST_MAX,
    BALL_HIT_ADJUST_MIN,

    // FieldCaught
    SPEED_RESUME,

    // FlyCapture
    THROW_HEIGHT_MIN,
    THROW_SPEED_MIN,

    // Blink
    TEST_GB_2,

    // Motion
    MOVING_THE_VECTO2_ADJUSTMENT,

    // Pitcher 타격에 대한 투수 능력치 보정치
    HIT_DISTANCE_CORRECT_COUNT_0,
    HIT_DISTANCE_CORRECT_COUNT_1,
    HIT_DISTANCE_CORRECT_COUNT_2,
    HIT_DISTANCE_CORRECT_COUNT_3,
    HIT_DISTANCE_CORRECT_COUNT_4,
    HIT_DISTANCE_CORRECT_COUNT_5,
    HIT_DISTANCE_CORRECT_MAX_0,
    HIT_DISTANCE_CORRECT_MAX_1,
    HIT_DISTANCE_CORRECT_MAX_2,
    HIT_DISTANCE_CORRECT_MAX_3,
    HIT_DISTANCE_CORRECT_MAX_4,
    HIT_DISTANCE_CORRECT_MAX_5,

    // Judgement cam.angle define
    CAMERA_ANGLE_0,
    CAMERA_ANGLE_1,
    CAMERA_ANGLE_2,
    CAMERA_ANGLE_3,
    CAMERA_ANGLE_4,
    CAMERA_ANGLE_5,
    CAMERA_ANGLE_6,
    CAMERA_ANGLE_7,

    // Effect Option Key
    GRASS_LEVEL_0,
    GRASS_LEVEL_1,
    GRASS_LEVEL_2,
    GRASS_LEVEL_3,
    GRASS_LEVEL_4,
    GRASS_LEVEL_5,
    GRASS_LEVEL_6,
    GRASS_LEVEL_7,

    // Ball_BounceSound
    RECT_MAX_X,
    RECT_MAX_Z,
    RECT_MIN_X,
    RECT_MIN_Z,
    VOLUME_MIN,

    FATIGUE_FIRST_POINT,
    FATIGUE_SECOND_POINT,
    FATIGUE_THIRD_POINT,

    // Correction curve position
    STAND_CORRECT_X_R,
    STAND_CORRECT_X_L,
    STAND_CORRECT_Z,

    BATSPEED_OUT,
    BATSPEED_CLOSED,

    // GameAppLogic
    GATECHOICE_NONE_CHANCE,

    GAMEDEFINE_MIN
}

/// <summary>
/// Members take the default ordinals in declaration order: Easy is 0, Normal is 1 and Hard is 2.
/// </summary>
public enum GlobalConstTBLLevel
{
    Easy,       // 타격 쉬움
    Normal,
    Hard        // 타격 어려움
}

public class GlobalConstTBL : Singleton<GlobalConstTBL>, ITable
{
    /// <summary>
    /// Indexed as data[column][row]. The outer index is the file column (0 to 5) and the inner
    /// index is the row's position in the file, so a constant's enum ordinal must match its row
    /// number.
    /// </summary>
    float[][] data;

    public GlobalConstTBL()
    {
        // 0은 쉬움
        data = new float[6][];
        // Every cell starts at 0f, so any constant whose row is missing from the file reads back
        // as zero.
        for (int i = 0; i < 6; ++i)
        {
            data[i] = new float[90];
        }
    }

    public override string ToString()
    {
        // data.Length is the number of columns, which the constructor always sets to 6, not the
        // number of constants loaded.
        return string.Format("GlobalConstTBL Count:{0}", data.Length);
    }

    public bool Initialize()
    {
        // LoadData never reads the level, so this line only resets the selection to Normal each
        // time Initialize runs.
        SetLevel(GlobalConstLevel.Normal);
        // Returns false only when the file cannot be opened. A bad cell throws instead of
        // returning false.
        return LoadData("Table", "GlobalConst");
    }

    public void Destroy()
    {
    }


    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        // Nothing has been written when this fails, so the array keeps its zeroed contents.
        if (reader.Open(path, file) == false)
            return false;

        string[] szData;
        int value;
        int index;
        float fData;

        // Each row must have at least six cells, or an IndexOutOfRangeException ends the load. A
        // non-numeric cell makes float.Parse throw, which also ends it. float.Parse uses the
        // invariant culture's decimal separator.
        for (index = 0; reader.ReadLine(out szData); ++index)
        {
            // value is the column index, and AddData uses it as the level slot.
            value = 0;
            while (value < 6)
            {
                fData = float.Parse(szData[value], CultureInfo.InvariantCulture);
                // Rows past the 90th make AddData return false. Each of that row's six cells logs
                // one error and is skipped, and reading continues. For example, a file with 91
                // rows loads 90 rows and logs six errors for row index 90.
                if (AddData(index, value, fData) == false)
                {
                    Debug.LogErrorFormat("{0} Error Type {1}", ToString(), (GlobalConstType)index);
                }

                ++value;
            }
        }

        // Close is not reached if a parse throws above.
        reader.Close();
        return true;
    }

    /// <summary>
    /// type is the row index and level is the column. Only type is bounds-checked, because level
    /// comes from the 0 to 5 loop in LoadData.
    /// </summary>
    bool AddData(int type, int level, float value)
    {
        if (0 <= type)
        {
            if (type < 90)
            {
                data[level][type] = value;
                return true;
            }
        }

        return false;
    }

    // 값에 랩한 부분에 사용
    public static GlobalConstLevel level
    {
        get;
        private set;
    }

    /// <summary>
    /// level is static, so one call changes the result of every later GetValue call from any
    /// caller. It can be set before the table is loaded.
    /// </summary>
    public static void SetLevel(GlobalConstLevel lv)
    {
        level = lv;
    }

    public static float GetValue(GlobalConstType type)
    {
        // Only the upper bound is checked. A type whose ordinal is 90 or more logs an error and
        // yields 0f.
        if ((int)type < 90)
        {
            // For example, a level with ordinal 2 and a type with ordinal 12 return data[2][12],
            // which is the third cell of the thirteenth file row.
            return Singleton<GlobalConstTBL>.Inst.data[(int)level][(int)type];
        }
        else
        {
            Debug.LogErrorFormat("{0} Error Level {1} Type {2}",
                  Singleton<GlobalConstTBL>.Inst.ToString(),
                  level.ToString(),
                  type.ToString());

            return 0f;
        }
    }

}
