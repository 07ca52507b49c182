/*
 * Extension methods that map service user data and employee views into the LoginUser model and
 * into the employee add and update request types, copying fields one to one.
 */
using At.Application.Core.AuthenticationService;
using At.Application.Core.UserService;
using At.Application.Model;

namespace At.Application.Core.Users
{
    internal static class UserExtenstions
    {
        public static AddEmployee AsUserBase(this UserData user)
        {
            return new AddEmployee();
        }

        /// <summary>
        /// The display name joins first and last name with one space, so "A" and "B" give "A B",
        /// and a null part counts as empty. The user id becomes its string form, and the server
        /// address is passed as null.
        /// </summary>
        public static LoginUser AsLoginUser(this UserData user, string loginSessionId, string password, bool isNormalUser, int maxUserSessionLenght)
        {
            return new LoginUser(user.FirstName+" "+user.LastName, user.UserId.ToString(), loginSessionId, null, isNormalUser, password, maxUserSessionLenght);
        }

        public static UpdateEmployee AsUpdateEmploye(this EmployeeView employee )
        {
            // Copies Id into UserId, plus the same contact and address fields that AsAddEmployee
            // copies.
            return new UpdateEmployee
            {
                UserId = employee.Id,
                City = employee.City,
                BuildingNumber = employee.BuildingNumber,
                Comment = employee.Comment,
                CreatorId = employee.CreatorId,
                Email = employee.Email,
                FirstName = employee.FirstName,
                InstitutionName = employee.InstitutionName,
                LastName = employee.LastName,
                Phone = employee.Phone,
                PostCode = employee.PostCode,
                UserName = employee.UserName,      
                PremisesNumber = employee.PremisesNumber,
                Street = employee.Street



            };
        }

        public static AddEmployee AsAddEmployee(this EmployeeView employee)
        {
            // Copies the same fields as AsUpdateEmploye except Id, which is not copied.
            return new AddEmployee
            {
                City = employee.City,
                BuildingNumber = employee.BuildingNumber,
                Comment = employee.Comment,
                CreatorId = employee.CreatorId,
                Email = employee.Email,
                FirstName = employee.FirstName,
                InstitutionName = employee.InstitutionName,
                LastName = employee.LastName,
                Phone = employee.Phone,
                PostCode = employee.PostCode,
                UserName = employee.UserName,
                PremisesNumber = employee.PremisesNumber,
                Street = employee.Street



            };
        }
    }
}
