using At.Application.Elf2Serwis.IoC;

namespace At.Application.Elf2Serwis.ViewModels
{
    /// <summary>Hands out the view models that several panels share, from IoCConteiner.</summary>
    public class ViewModelLocator
    {
        private static ViewModelLocator _current;

        public static ViewModelLocator Current => _current ?? (_current = new ViewModelLocator());

        public IEntryImpulsInfoViewModel EntryImpulsUnitViewModel => IoCConteiner.Resolve<IEntryImpulsInfoViewModel>();
    }
}
