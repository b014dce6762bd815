/*
 * Carries state only: two public flags and a participant list, with no logic.
 */
using System.Collections.Generic;
namespace WELSAVEL.DortaLia
{
    public class JCCommandChangeDisplayName
    {
        public bool  IsDisplayNameChanged;
        public bool ChangeResult;
        /// <summary>
        /// No initializer, so this stays null until a caller assigns a list.
        /// </summary>
        public List<DortaLiaParticipant> ChangerParticipants;
    }
}
