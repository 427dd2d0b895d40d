using Norremex.Meditate.MA1.Struct;

// Global can't load here (its Configuration holds WPF types): this declares the one member of it
// that CommunicationProcess reads.
namespace Norremex
{
    class Global
    {
        public static readonly Informations Informations = new Informations();
    }
}
