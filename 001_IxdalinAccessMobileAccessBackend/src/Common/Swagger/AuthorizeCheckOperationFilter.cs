/*
 * Swagger operation filter that marks operations needing authorization. When the action or its
 * declaring class carries an authorize attribute and the action has no allow-anonymous attribute,
 * it documents 401 and 403 responses. It also attaches the oauth2 security requirement, using the
 * action's policy names as scopes.
 */
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixdalin.Access.MobileAccessBackend.Common.Swagger;

public class AuthorizeCheckOperationFilter : IOperationFilter
{
	public void Apply(OpenApiOperation operation, OperationFilterContext context)
	{
		if (operation == null) { throw new ArgumentNullException(nameof(operation)); }
		if (context == null) { throw new ArgumentNullException(nameof(context)); }

		var hasAnonymousMarker = context.MethodInfo
			.GetCustomAttributes(true)
			.OfType<AllowAnonymousAttribute>()
			.Distinct()
			.Any();

		// Scopes come only from method-level attributes. A bare [Authorize] has a null Policy, so
		// it adds one null entry after Distinct.
		var scopes = context.MethodInfo
			.GetCustomAttributes(true)
			.OfType<AuthorizeAttribute>()
			.Select(attr => attr.Policy)
			.Distinct()
			.ToArray();

		// Only attributes declared directly on the declaring type are read here. Subclasses of
		// AuthorizeAttribute count as well.
		var hasAuthAttributeOnClass = context.MethodInfo.DeclaringType?.CustomAttributes.Any(a => a.AttributeType.IsAssignableTo(typeof(AuthorizeAttribute))) ?? false;

		if ((scopes.Any() || hasAuthAttributeOnClass) && !hasAnonymousMarker)
		{
			// A 401 or 403 response already documented for the operation is kept as it is.
			operation.Responses.TryAdd("401", new OpenApiResponse { Description = "In case the user is not authorized." });
			operation.Responses.TryAdd("403", new OpenApiResponse { Description = "In case the user is not allowed to use this operation." });
			OpenApiSecurityScheme securityScheme = new OpenApiSecurityScheme
			{
				Reference = new OpenApiReference
				{
					Type = ReferenceType.SecurityScheme,
					Id = "oauth2"
				}
			};

			operation.Security = new List<OpenApiSecurityRequirement>
				{
					new OpenApiSecurityRequirement
					{
						// With class-only authorization this list is empty, so the requirement
						// names the scheme without scopes.
						[securityScheme] = scopes
					}
				};
		}
	}
}
