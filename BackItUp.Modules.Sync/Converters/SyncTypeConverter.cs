/*
 * WPF value converters for a sync direction: SyncTypeConverter ties a SyncType to a group of radio
 * buttons, and SyncIconConverter picks a bitmap resource for it. Each button passes its SyncType
 * number as the parameter, so each button is checked when the bound value equals that number.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BIUCore.Models;


namespace BackItUp.Modules.Sync.Converters
{
  public class SyncTypeConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null || parameter == null)
      {
        return false;
      }
      int buttonSetting = 0;
      // A parameter that is not a number leaves buttonSetting at 0.
      int.TryParse(parameter.ToString(), out buttonSetting);
      // For example, a SyncType whose number is 1 with parameter "1" gives true.
      return (int)(SyncType)value == buttonSetting;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (parameter == null)
      {
        return default(SyncType);
      }
      // Only the button that becomes checked sets the SyncType, e.g. parameter "2" yields
      // (SyncType)2; the one that its group unchecks leaves the choice as it is.
      if (value is bool && !(bool)value)
      {
        return Binding.DoNothing;
      }
      int buttonSetting = 0;
      int.TryParse(parameter.ToString(), out buttonSetting);
      return (SyncType)buttonSetting;
    }
  }


  public class SyncIconConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return false;
      }
      var syncType = SyncType.DoubleWay;
      // If parsing fails, TryParse overwrites the DoubleWay start value with the enum's zero
      // value.
      System.Enum.TryParse(value.ToString(), out syncType);
      string  imgSrcString = "IMG_Sync11";
      // Any other value keeps IMG_Sync11.
      switch (syncType)
      {
        case SyncType.DoubleWay:
          imgSrcString = "IMG_Sync11";
          break;
        case SyncType.SourceToTarget:
          imgSrcString = "IMG_SyncToRight";
          break;
        case SyncType.TargetToSource:
          imgSrcString = "IMG_SyncToLeft";
          break;
      }
      // Gives null when the key is missing or is not a BitmapImage.
      return System.Windows.Application.Current.TryFindResource(imgSrcString) as System.Windows.Media.Imaging.BitmapImage;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
