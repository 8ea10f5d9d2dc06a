/*
 * A localization service whose data setting the container injects from the bound
 * LocalizationDataSetting.
 */
using Zenject;

namespace SimuZen.Services {
  public class LocalizationDataSetting {}

  public interface ILocalizationService {}

  public class LocalizationService : ILocalizationService {
    [Inject] private LocalizationDataSetting localizationDataSetting;
  }
}
