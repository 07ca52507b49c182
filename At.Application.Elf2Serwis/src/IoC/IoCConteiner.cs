/*
 * Registers the entry-impulses view model with SimpleIoc and resolves instances from that
 * container.
 */
using At.Application.Elf2Serwis.Panel.EntryImpuls;
using At.Application.Elf2Serwis.ViewModels;
using GalaSoft.MvvmLight.Ioc;

namespace At.Application.Elf2Serwis.IoC
{
    /// <summary>The plug-in's container (MvvmLight SimpleIoc): one entry-impulses view model for all panels.</summary>
    public static class IoCConteiner
    {
        public static void ConfigureConteiner()
        {
            // The registration check means repeated calls register the view model only once.
            if (!SimpleIoc.Default.IsRegistered<IEntryImpulsInfoViewModel>())
                SimpleIoc.Default.Register<IEntryImpulsInfoViewModel, EntryImpulsViewMoel>();
        }

        public static T Resolve<T>() where T : class
        {
            // SimpleIoc returns its cached default instance, so every caller shares one object per
            // type.
            return SimpleIoc.Default.GetInstance<T>();
        }
    }
}
