/*
 * Assembles the main browser view model each time Provide is called. It picks the library-location
 * store for the edition and builds the user, company and cloud configuration stores. It hands all
 * of these to the libraries configuration provider. That provider, the families repository
 * factory, the executor and the event aggregator then go to the view model. Nothing is cached, so
 * every call constructs fresh stores.
 */
using AlroVel.Common.Excecutors.Implementations;
using AlroVel.Common.ValueProviders.Interfaces;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.DAL.LibraryReaders.Cloud;
using AlroVel.SmartBrowser.DAL.XmlLibraryReaders;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.UI.ViewModels.Browser;
using Prism.Events;

namespace AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewProviders
{
    /// <summary>
    /// Builds the browser's main view model from the edition's library configuration stores.
    /// </summary>
    public class SmartBrowserMainViewModelProvider : IProvider<SmartBrowserMainViewModel>
    {
        private readonly SmartBrowserType _edition;
        private readonly ActionExecutor _executor;
        private readonly IEventAggregator _eventAggregator;

        public SmartBrowserMainViewModelProvider(SmartBrowserType edition, ActionExecutor executor, IEventAggregator eventAggregator)
        {
            _edition = edition;
            _executor = executor;
            _eventAggregator = eventAggregator;
        }

        public SmartBrowserMainViewModel Provide()
        {
            // The same location repository instance is given to both the provider and the view
            // model, so the options windows and the provider share one store.
            var libraryTypeRepository = new BrowserLibraryLocationRepositoryFactory(_edition).Construct();
            // As in the update from library command, only the cloud edition reads cloud libraries,
            // limited to the "favorites" workspace.
            var cloudRepository = new CloudLibrariesConfigFactory()
                .SetCloudReader(_edition == SmartBrowserType.PelvitiaCloud ? new CloudReader().SetWorkspaceIdsToFilter("favorites") : null)
                .Construct();
            var librariesProvider = new SmartBrowserLibraresConfigurationProvider(
                _edition,
                libraryTypeRepository,
                new LibrariesConfigFactory().Construct(),
                new CompanyLibrariesConfigFactory().Construct(),
                cloudRepository);

            // The view model refreshes in its constructor, so building it already reads the
            // configuration and loads the active library's families.
            return new SmartBrowserMainViewModel(_edition, librariesProvider, libraryTypeRepository,
                new FamiliesXmlLibraryRepositoryFactory(), _executor, _eventAggregator);
        }
    }
}
