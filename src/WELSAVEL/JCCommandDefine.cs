using System.Collections.Generic;
using zte.video.mtc;
namespace WELSAVEL.DortaLia
{
    public class JCCommandChangeDisplayName
    {
        public bool  IsDisplayNameChanged;
        public bool ChangeResult;
        public List<DortaLiaParticipant> ChangerParticipants;
    }
}
