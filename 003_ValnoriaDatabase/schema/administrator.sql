-- Adds the administrator: user 1 in role 1, the super user that AccessControlManager knows by
-- these ids, with a role that is its own parent. @UserName and @Passwd are given when the script
-- runs; @Passwd is the password encrypted with the programs' own encryption
-- (clsCryptography.EncryptedPassword), which is what AccessControlManager.ValidateLogin decrypts.
INSERT INTO [RoleType] ([ID], [RoleType], [RoleDescription]) VALUES ('1', 'Administrator', 'Administrator');
INSERT INTO [Roles] ([ID], [RoleTypeID], [RoleName], [RoleDescription], [ParentRoleID]) VALUES ('1', '1', 'Administrator', 'Administrator', '1');
INSERT INTO [Login] ([UserID], [UserName], [Passwd], [IsLoggedIn]) VALUES ('1', @UserName, @Passwd, 0);
INSERT INTO [UserRoleMapping] ([ID], [UID], [RoleID]) VALUES ('1', '1', '1');
