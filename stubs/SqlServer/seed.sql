-- Seed of the SQL Server stand-in: run batch by batch (split at GO lines) when it starts.
CREATE DATABASE Shop
GO
USE Shop
GO
CREATE TABLE dbo.Customer (
	CustomerId int IDENTITY(1,1) PRIMARY KEY,
	Code char(8) NOT NULL,
	Name nvarchar(50) NOT NULL,
	Email varchar(100) NULL,
	Credit decimal(10,2) NOT NULL DEFAULT (0),
	City nvarchar(30) NULL DEFAULT (N'北京'),
	Created datetime NOT NULL DEFAULT (getdate())
)
GO
EXEC sp_addextendedproperty N'MS_Description', N'客户编号', N'user', N'dbo', N'table', N'Customer', N'column', N'CustomerId'
GO
EXEC sp_addextendedproperty N'MS_Description', N'客户名称', N'user', N'dbo', N'table', N'Customer', N'column', N'Name'
GO
EXEC sp_addextendedproperty N'MS_Description', N'信用额度', N'user', N'dbo', N'table', N'Customer', N'column', N'Credit'
GO
CREATE TABLE dbo.Orders (
	OrderId int IDENTITY(1,1) PRIMARY KEY,
	CustomerId int NOT NULL,
	Amount money NOT NULL,
	Paid bit NOT NULL DEFAULT (0),
	Remark ntext NULL
)
GO
EXEC sp_addextendedproperty N'MS_Description', N'订单金额', N'user', N'dbo', N'table', N'Orders', N'column', N'Amount'
GO
CREATE VIEW dbo.CustomerOrders AS
SELECT dbo.Customer.Name AS CustomerName, dbo.Orders.OrderId, dbo.Orders.Amount
FROM dbo.Customer INNER JOIN dbo.Orders ON dbo.Customer.CustomerId = dbo.Orders.CustomerId
GO
CREATE PROCEDURE dbo.Customer_SelectByCity
@City nvarchar(30)
AS
SELECT CustomerId, Name FROM Customer WHERE City = @City
GO
CREATE DATABASE School
GO
USE School
GO
CREATE TABLE Student (
	StudentNo varchar(12) NOT NULL PRIMARY KEY,
	StudentName nvarchar(20) NOT NULL,
	Score numeric(5,1) NULL
)
GO
EXEC sp_addextendedproperty N'MS_Description', N'学号', N'user', N'dbo', N'table', N'Student', N'column', N'StudentNo'
GO
EXEC sp_addextendedproperty N'MS_Description', N'姓名', N'user', N'dbo', N'table', N'Student', N'column', N'StudentName'
GO
