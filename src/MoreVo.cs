// List entries that VGLib keeps but never reads.
[System.Serializable]
public class MoreVo
{
}

[System.Serializable]
public class AdShow
{
}

[System.Serializable]
public class SmartMoreApp
{
}
