{"ImageURL":"","PageURL":"","LinkURL":""}
