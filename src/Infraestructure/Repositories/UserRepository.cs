/*
 * Adapts Identity's UserManager<Usuario> to the application's DTOs. Reads map Usuario to
 * UserProfileDTO, and writes map a UserDTO onto a Usuario. Creation and password changes return
 * Identity's result, so a failure is reported as a result, not an exception.
 */
using CRMPelmerel.Application.Contracts.Persistence;
using CRMPelmerel.Application.DTOs;
using CRMPelmerel.Domain.Entities.Identity;
using Microsoft.AspNetCore.Identity;

namespace CRMPelmerel.Infraestructure.Repositories;

public class UserRepository : IUserRepository
{
    private readonly UserManager<Usuario> _userManager;
    private readonly IMapper _mapper;

    public UserRepository(UserManager<Usuario> userManager, IMapper mapper)
    {
        _userManager = userManager;
        _mapper = mapper;
    }

    public async Task<UserProfileDTO> GetUser(string id)
    {
        return _mapper.Map<UserProfileDTO>(await _userManager.FindByIdAsync(id));
    }

    public async Task<CreateUserResponseDTO> CreateUser(UserDTO userDTO)
    {
        // The password is passed to CreateAsync separately, so Identity hashes it and applies its
        // password rules. Validation failures come back inside the IdentityResult.
        var result = await _userManager.CreateAsync(_mapper.Map<Usuario>(userDTO), userDTO.Password!);
        return new CreateUserResponseDTO { Result = result };
    }

    public async Task UpdateUser(string id, UserDTO userDTO)
    {
        var user = await _userManager.FindByIdAsync(id);
        // Map(source, destination) copies the DTO's values onto the loaded user, and UpdateAsync
        // then persists the changed fields.
        _mapper.Map(userDTO, user);
        await _userManager.UpdateAsync(user!);
    }

    public async Task<List<UserProfileDTO>> GetUsers(UserFilter userFilter)
    {
        // Each filter applies only when it is non-null. For example, Email "@mail" with a null
        // Nombre returns every user whose email contains "@mail", whatever the name.
        var users = await _userManager.Users
            .Where(u => (userFilter.Email == null || u.Email!.Contains(userFilter.Email))
                && (userFilter.Nombre == null || u.Nombre!.Contains(userFilter.Nombre)))
            .ToListAsync();
        return _mapper.Map<List<UserProfileDTO>>(users);
    }

    public async Task<IdentityResult> ChangeUserPassword(string userId, ChangesPasswordDTO changesPasswordDTO)
    {
        var user = await _userManager.FindByIdAsync(userId);
        // Identity checks CurrentPassword before setting NewPassword. A wrong current password
        // comes back as a failed IdentityResult.
        return await _userManager.ChangePasswordAsync(user!, changesPasswordDTO.CurrentPassword, changesPasswordDTO.NewPassword);
    }
}
