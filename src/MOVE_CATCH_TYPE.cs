// 강습 처리 타입.
public enum MOVE_CATCH_TYPE
{
    /// <summary>
    /// Step and Tag follow None implicitly as 1 and 2.
    /// </summary>
    None = 0, // 강습 처리 사용x.
    Step, // 강습 처리 : Step catch.
    Tag, // 강습 처리 : Tag touch.
    NONE = None,
};
