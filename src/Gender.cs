/// <summary>
/// Enumerates three gender values, with UNKNOW as the default zero value.
/// </summary>
public enum Gender
{
    UNKNOW,MALE,FEMALE
}
