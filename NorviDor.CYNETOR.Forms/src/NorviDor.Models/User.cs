/*
 * A plain pair of strings: a user name and a role.
 */
namespace NorviDor.Models
{
    public class User
    {
        public string UserName { get; set; }
        public string Role { get; set; }
    }
}
