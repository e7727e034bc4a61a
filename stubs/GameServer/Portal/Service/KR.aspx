{"Event":{"Count":"0","List":[]},"Notice2":"","Notice":{"Count":"0","List":[]}}
