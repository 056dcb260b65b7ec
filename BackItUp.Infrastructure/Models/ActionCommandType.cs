using System.Windows;


namespace BackItUp.Infrastructure.Models
{
    public enum ActionCommandType
    {
        /// <summary>
        /// NoneCommand is 0, the value of any unset command type.
        /// </summary>
        NoneCommand = 0,
        ActionCommand = 1,//Do(DependsOnCommand) 
        EditCommand=2,//Edit (DependsOnCommand)
        DeleteCommand=3,//Delete
        BrowseTargetCommand=4,//Browse Target
        LogonCommand=5,//Login
    }
}
